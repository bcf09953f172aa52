// Gift codes (GiftExchange) against the game server stand-in, started here on a free loopback port
// that GAME_SERVER points the game at; and with no server there.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

public class GiftExchangeTest : GameTest, IDisposable
{
	readonly string address;

	public GiftExchangeTest()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", address);
		StartScene.Start();
		Player.RunSeconds(0.5f);
	}

	public void Dispose() { Environment.SetEnvironmentVariable("GAME_SERVER", null); }

	/// <summary>Types the code in the exchange panel, taps exchange, runs until the answer closes the panel; the word tip shown, if any.</summary>
	static string Exchange(string code)
	{
		DialogManager.PopGiftExchangePanel();
		GiftExchange panel = GameObject.Find("duihuan(Clone)").GetComponent<GiftExchange>();
		panel.codeInput.text = code;
		panel.ExchangeAction();
		Player.RunUntil(() => panel == null, 1f);
		GameObject tip = GameObject.Find("WordTipDlg(Clone)");
		return tip == null ? null : tip.GetComponent<WordTipDlg>().titleLabel.text;
	}

	[Fact]
	public void AGoodCodeGrantsItsGiftOnceAndAWrongCodeIsRefused()
	{
		UserInstanse user = UserInstanse.GetInstance();
		int fire = user.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE), cross = user.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE);
		using (new GiftServer(address, Path.Combine(AppContext.BaseDirectory, "codes.txt")))
		{
			DialogManager.PopGiftExchangePanel();
			Commands.Run(new StringReader("set duihuan(Clone)/input PROPS3A\nsend duihuan(Clone) ExchangeAction\nwait 1"), new StringWriter());	// typed: the answer is in after the next frame
			Assert.Null(GameObject.Find("duihuan(Clone)"));
			Assert.Equal(fire + 3, user.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
			Assert.Equal(cross + 3, user.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_CROSS_TYPE));
			GoodsTipScript goods = GameObject.Find("UI Root/GoodsTipPrefab(Clone)").GetComponent<GoodsTipScript>();
			Assert.Equal("shop_zhadan", goods.propSprite.spriteName);
			Assert.Equal("x3", goods.labelTip.text);

			Assert.Equal("兑换码已失效", Exchange("PROPS3A"));
			Assert.Equal("兑换码错误", Exchange("NOSUCHCODE"));
		}
		Assert.Equal(fire + 3, user.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_FIRE_TYPE));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void EveryCodeOfARunReachesTheServerAlsoOneSentAsTheServerLetsAnIdleConnectionGo()
	{
		using (new GiftServer(address, Path.Combine(AppContext.BaseDirectory, "codes.txt")))
		{
			Assert.Equal("兑换码错误", Exchange("NOSUCHCODE"));
			foreach (int idle in new[] { 14994, 14996 })							// the listener drops a kept-alive connection after 15 s idle
			{
				Thread.Sleep(idle);
				Assert.Equal("兑换码错误", Exchange("NOSUCHCODE"));
			}
		}
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void WithTheServerDownTheNetworkFailureShows()
	{
		int money = UserInstanse.GetInstance().GetPlayerMoney();
		Assert.Equal("网络连接失败", Exchange("GOLD500A"));
		Assert.Equal(money, UserInstanse.GetInstance().GetPlayerMoney());
		Assert.Null(GameObject.Find("LoadPanel(Clone)"));
		Assert.Empty(Player.Exceptions);
	}
}
