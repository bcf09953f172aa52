/*
 * Buys through the shop and gift dialogs, then checks gold, prop counts, labels and the day's task
 * counters. OpenShopItem pops either the prop shop or the money shop, waits 0.2 seconds and
 * returns one of its items by index. GoodsTip waits a second and reads the reward tip. Gold
 * purchases run inside the game. Paid ones go through UnityPlayerActivity.Current, which
 * PaidActivity replaces with an activity that reports every payment as successful.
 */
using UnityEngine;
using Xunit;

public class ShopTest : GameTest
{
	// Only a test answers paid: the phone's activity as the pay SDK answers a paid purchase.
	class PaidActivity : UnityPlayerActivity
	{
		/// <summary>
		/// Answers any goods index by sending the success method back to the game with the result
		/// "1".
		/// </summary>
		protected override void PayGoods(int goodsIndex) { SendToGame("PayResultSuccessMethod", "1"); }
	}

	static UserInstanse User { get { return UserInstanse.GetInstance(); } }

	static ShopPropItem OpenShopItem(bool props, int index)
	{
		if (props) DialogManager.PopBuyPropShopDialog();
		else DialogManager.PopBuyMoneyShopDialog();
		Player.RunSeconds(0.2f);
		return GameObject.Find("ShopPerfab(Clone)/" + (props ? "PropList" : "MoneyList") + "/Item" + index).GetComponent<ShopPropItem>();
	}

	static string GoodsTip()
	{
		Player.RunSeconds(1f);
		return GameObject.Find("GoodsTipPrefab(Clone)").GetComponent<GoodsTipScript>().labelTip.text;
	}

	[Fact]
	public void APropIsBoughtWithGoldAndRefusedForWantOfGold()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 200);
		LevelScene.Enter();
		ShopPropItem hammers = OpenShopItem(true, 3);

		// Item 3 sells three hammers for 150: 200 gold leaves 50, the label and the tip read x3,
		// and the purchase counts once for the buy task.
		hammers.BuyButtonAction();
		Assert.Equal(50, User.GetPlayerMoney());
		Assert.Equal(3, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		Assert.Equal("x3", hammers.numLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt(TaskDayInstance.TaskBuyPropKey));
		Assert.Equal("x3", GoodsTip());

		// The second buy, with only 50 left, is refused without spending and opens the money list.
		hammers.BuyButtonAction();
		Assert.Equal(50, User.GetPlayerMoney());
		Assert.Equal(3, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		Assert.NotNull(GameObject.Find("ShopPerfab(Clone)/MoneyList"));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void GoldEqualToThePriceBuys()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 150);
		LevelScene.Enter();
		// Exactly 150 gold buys the pack, leaving 0.
		OpenShopItem(true, 3).BuyButtonAction();
		Assert.Equal(0, User.GetPlayerMoney());
		Assert.Equal(3, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));

		User.AddPlayerMoney(300);
		RechargeInstanse.PopPropItemConfirm = true;
		OpenShopItem(true, 3).BuyButtonAction();
		ShopTipScript tip = GameObject.Find("ShopTipPerfab(Clone)").GetComponent<ShopTipScript>();
		// With the confirm tip on, one press of plus makes two packs: 300 gold buys six more
		// hammers, so the count is 3 + 6 = 9.
		tip.BuyNumPlus();
		tip.BuyAction();
		Assert.Equal(0, User.GetPlayerMoney());
		Assert.Equal(9, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void TheSpecialPropTaskCountsOnlyTheTasksProp()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 400);
		LevelScene.Enter();
		OpenShopItem(true, 3).BuyButtonAction();
		// Buying item 3 leaves the special-prop task at 0. Only item 4 raises it, while the
		// general buy task counts both.
		Assert.Equal(0, PlayerPrefs.GetInt(TaskDayInstance.TaskBuySpecialPropKey));
		OpenShopItem(true, 4).BuyButtonAction();
		Assert.Equal(1, PlayerPrefs.GetInt(TaskDayInstance.TaskBuySpecialPropKey));
		Assert.Equal(2, PlayerPrefs.GetInt(TaskDayInstance.TaskBuyPropKey));
	}

	[Fact]
	public void TheConfirmTipBuysTheChosenNumberOfPacks()
	{
		PlayerPrefs.SetInt("playerMoneyNum", 350);
		LevelScene.Enter();
		RechargeInstanse.PopPropItemConfirm = true;
		ShopPropItem hammers = OpenShopItem(true, 3);
		hammers.BuyButtonAction();
		ShopTipScript tip = GameObject.Find("ShopTipPerfab(Clone)").GetComponent<ShopTipScript>();

		tip.BuyNumPlus();
		tip.BuyAction();
		Assert.Equal(50, User.GetPlayerMoney());
		Assert.Equal(6, User.GetKindPropNum(SHOP_PROP_TYPE.SHOP_PROP_HAMMAR_TYPE));
		Assert.Equal("x6", hammers.numLabel.text);

		// A second confirmed buy with 50 gold left spends nothing and hides the tip.
		tip.BuyAction();
		Assert.Equal(50, User.GetPlayerMoney());
		Assert.False(tip.gameObject.activeSelf);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ACoinPackIsRefusedUnpaid()
	{
		LevelScene.Enter();
		// Without a paying activity the first coin pack grants nothing, shows no loading panel and
		// shows no tip after a second.
		OpenShopItem(false, 0).BuyButtonAction();

		Assert.Equal(0, User.GetPlayerMoney());
		Assert.Null(GameObject.Find("LoadPanel(Clone)"));
		Player.RunSeconds(1f);
		Assert.Null(GameObject.Find("GoodsTipPrefab(Clone)"));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void PaidPurchasesGrantTheirGoods()
	{
		UnityPlayerActivity.Current = new PaidActivity();
		LevelScene.Enter();
		OpenShopItem(false, 0).BuyButtonAction();
		Assert.Equal(100, User.GetPlayerMoney());
		Assert.Null(GameObject.Find("LoadPanel(Clone)"));
		Assert.Equal("x100", GoodsTip());

		Assert.True(DialogManager.PopBigGiftDialog());
		// The big gift sets both power and the power constant to 10, opens role 4 and adds 1000
		// gold to the pack's 100. Once it is bought, it can't pop again.
		GameObject.Find("BigGiftPanelMM(Clone)").GetComponent<GiftScript>().BuyButtonAction();
		Assert.Equal(10, User.powerConstant);
		Assert.Equal(10, User.GetPlayerPower());
		Assert.Equal(1, PlayerPrefs.GetInt("playrole4"));
		Assert.Equal(1100, User.GetPlayerMoney());
		Assert.False(DialogManager.PopBigGiftDialog());
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void ABoughtOneLevelGiftClosesLikeTheOtherDialogs()
	{
		PlayerPrefs.SetInt("tuitionIndex", 3);
		UnityPlayerActivity.Current = new PaidActivity();
		LevelUI map = LevelScene.Enter();
		Player.RunFrame();
		GameObject.Find("LoginAwardDialog(Clone)").GetComponent<LoginDialog>().CloseDialog();		// the day's award, popped by the map
		map.OneGiftButtonAction();
		Player.RunFrame();
		GiftScript gift = GameObject.Find("OneGiftPanelMM(Clone)").GetComponent<GiftScript>();
		gift.BuyButtonAction();
		gift.gameObject.SendMessage("PlayCloseEffectEnd");		// the close tween's end
		Assert.Equal(1, PlayerPrefs.GetInt("OneGift"));

		DialogManager.PopStartPanelDialog();
		Player.RunFrame();
		GameObject role = GameObject.Find("RoleCell" + RoleManager.Instance.RoleIndex).GetComponent<RoleCellInfo>().actionObject;
		OpenShopItem(true, 3);
		// While the shop is open, the role's action object on the start panel is hidden.
		Assert.False(role.activeSelf);
		GameObject.Find("ShopPerfab(Clone)").GetComponent<ShopPanel>().deleteBtnClick();
		gift = GameObject.Find("SmallGiftPanelMM(Clone)").GetComponent<GiftScript>();	// the shop's gift offer, closed too
		gift.CloseButton();
		gift.PlayCloseEffectEnd();
		Assert.True(role.activeSelf);									// the last dialog's close shows the role's action again
		Assert.Empty(Player.Exceptions);
	}
}
