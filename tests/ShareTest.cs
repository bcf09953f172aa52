// Share after a win: WinPanel.ShareButtonAction -> RechargeInstanse.CallWxShare -> the phone's
// activity -> WxShareSuccess; the reward is paid once per level.
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTest : GameTest
{
	[Fact]
	public void TheShareRewardIsPaidOncePerLevel()
	{
		PlayScene scene = PlayScene.Load(0);
		scene.Shoot(PlayScene.Bubbles.OrderBy(b => b.transform.position.x).Last().transform.position);
		Assert.True(Player.RunUntil(() => scene.RoleAction == 5, 6f));
		scene.Role.gameObject.SendMessage("WinFinishAction");
		Player.RunFrame();
		UserInstanse user = UserInstanse.GetInstance();
		// Power is lowered by two uses before the share, and the bonus is measured from that
		// value.
		user.UsePlayerPower();
		user.UsePlayerPower();
		int money = user.GetPlayerMoney(), power = user.GetPlayerPower();
		WinPanel win = GameObject.Find("WinDlg(Clone)").GetComponent<WinPanel>();
		// The share button shows on the win dialog until the reward is paid, then hides.
		Assert.True(win.shareBubble.activeSelf);
		win.ShareButtonAction();
		Player.RunSeconds(1f);
		Assert.Equal(money + RechargeInstanse.WxShareGoldBonus, user.GetPlayerMoney());
		Assert.Equal(power + RechargeInstanse.WxShareEnergyBonus, user.GetPlayerPower());
		Assert.False(win.shareBubble.activeSelf);
		// The goods tip under UI Root shows the gold bonus as "x" followed by the amount.
		Assert.Equal("x" + RechargeInstanse.WxShareGoldBonus, GameObject.Find("UI Root/GoodsTipPrefab(Clone)").GetComponent<GoodsTipScript>().labelTip.text);

		// A second share on the same level pays neither gold nor power, so both stay at the first
		// reward's totals.
		win.ShareButtonAction();
		Player.RunSeconds(1f);
		Assert.Equal(money + RechargeInstanse.WxShareGoldBonus, user.GetPlayerMoney());
		Assert.Equal(power + RechargeInstanse.WxShareEnergyBonus, user.GetPlayerPower());
		Assert.Empty(Player.Exceptions);
	}
}
