// Share after a win: WinPanel.ShareButtonAction -> RechargeInstanse.CallWxShare -> the phone's
// activity -> WxShareSuccess; the reward is paid once per level.
using UnityEngine;
using Xunit;

public class ShareTest : GameTest
{
	[Fact]
	public void TheShareRewardIsPaidOncePerLevel()
	{
		StartScene.Build();
		Dialogs.Tips();
		Dialogs.Win();
		Player.RunSeconds(0.5f);
		// The PlayScene's objects that the win dialog looks up.
		Player.SceneBuilder = name =>
		{
			var layer = new GameObject("UILayer");
			layer.transform.parent = new GameObject("UI Root") { tag = "UIRoot" }.transform;
			PlayUIScript ui = layer.AddComponent<PlayUIScript>();
			ui.moneyLabel = layer.AddComponent<UILabel>();
			ui.scoreSp = layer.AddComponent<UISprite>();
			ui.pauseButton = layer.AddComponent<UIButtonScale>();
			ui.bossBloodBk = new GameObject("bossBlood");
		};
		UserInstanse user = UserInstanse.GetInstance();
		user.GetPlayerPower();
		user.UsePlayerPower();
		user.UsePlayerPower();
		Application.LoadLevel("PlayScene");
		Player.RunFrame();
		int money = user.GetPlayerMoney(), power = user.GetPlayerPower();

		DialogManager.PopWinTipDialog();
		Player.RunFrame();
		WinPanel win = GameObject.Find("WinDlg(Clone)").GetComponent<WinPanel>();
		Assert.True(win.shareBubble.activeSelf);
		win.ShareButtonAction();
		Player.RunSeconds(1f);
		Assert.Equal(money + RechargeInstanse.WxShareGoldBonus, user.GetPlayerMoney());
		Assert.Equal(power + RechargeInstanse.WxShareEnergyBonus, user.GetPlayerPower());
		Assert.False(win.shareBubble.activeSelf);
		Assert.Equal("x" + RechargeInstanse.WxShareGoldBonus, GameObject.Find("UI Root/GoodsTipPrefab(Clone)").GetComponent<GoodsTipScript>().labelTip.text);

		win.ShareButtonAction();
		Player.RunSeconds(1f);
		Assert.Equal(money + RechargeInstanse.WxShareGoldBonus, user.GetPlayerMoney());
		Assert.Equal(power + RechargeInstanse.WxShareEnergyBonus, user.GetPlayerPower());
		Assert.Empty(Player.Exceptions);
	}
}
