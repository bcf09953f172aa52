// The host's part of the dialogs (their art and layout are not here): prefabs put at the Resources
// paths that DialogManager loads, with their scripts and the children and fields the scripts use; and
// the map's LevelSceneUI that money and power are shown on (its LevelUI's own start is the map's part).
using UnityEngine;

public static class Dialogs
{
	const string Dir = "Animal_FunctionDialogue/";

	/// <summary>The StartScene (Manager, UI Root), the map's LevelSceneUI and the dialog prefabs; one frame run.</summary>
	public static void Build()
	{
		StartScene.Build();
		var map = new GameObject("LevelSceneUI");
		LevelUI level = map.AddComponent<LevelUI>();
		level.enabled = false;
		level.moneyLabel = Add<UILabel>(map, "Money");
		level.heartNumberLabel = Add<UILabel>(map, "Heart");
		level.restoreHeartLabel = Add<UILabel>(map, "Restore");

		Shop();
		Player.Prefab(Dir + "new_shangdian/keepResourece/ShopTipPerfab", root =>
		{
			root.AddComponent<TweenPosition>();
			root.AddComponent<ShopTipScript>();
		});
		Tips();
		BigGift();
		StartPanel();
		Player.RunFrame();
	}

	/// <summary>The shop (DialogManager.PopBuyMoneyDialog): its prop and money lists.</summary>
	public static void Shop()
	{
		Player.Prefab(Dir + "new_shangdian/keepResourece/ShopPerfab", root =>
		{
			root.AddComponent<TweenPosition>();
			ShopPanel shop = root.AddComponent<ShopPanel>();
			shop.propSelectSp = Child(root, "PropSelect");
			shop.moneySelectSp = Child(root, "MoneySelect");
			shop.propListObject = ShopItems(root, "PropList", 8, true);
			shop.moneyListObject = ShopItems(root, "MoneyList", 4, false);
		});
	}

	public static void BigGift()
	{
		Player.Prefab(Dir + "new_libao/keepResourece/BigGiftPanelMM", root =>
		{
			root.AddComponent<TweenPosition>();
			root.AddComponent<GiftScript>().shopPropType = SHOP_PROP_TYPE.SHOP_BIG_GIFT_TYPE;
		});
	}

	/// <summary>The word tip and the goods tip (DialogManager.PopTipWordDlg, Manager.SetTipTitles).</summary>
	public static void Tips()
	{
		Player.Prefab("Animal_FunctionDialogue/new_tankuang/keepResourece/WordTipDlg", root =>
		{
			WordTipDlg tip = root.AddComponent<WordTipDlg>();
			tip.titleLabel = Add<UILabel>(root, "title");
			tip.uiTexture = Add<UITexture>(root, "back");
		});
		Player.Prefab("Prefabs/Tip/GoodsTipPrefab", root =>
		{
			GoodsTipScript tip = root.AddComponent<GoodsTipScript>();
			tip.labelTip = Add<UILabel>(root, "num");
			tip.propSprite = Add<UISprite>(root, "icon");
		});
	}

	public static void Setting()
	{
		Player.Prefab("Animal_FunctionDialogue/new_shezhi/keepResourece/SettingDialog", root =>
		{
			SettingScript setting = root.AddComponent<SettingScript>();
			setting.musicSlider = Add<UISlider>(root, "music");
			setting.audioSlider = Add<UISlider>(root, "audio");
		});
	}

	public static void GiftExchange()
	{
		Player.Prefab("Animal_FunctionDialogue/new_libao/keepResourece/duihuan", root =>
			root.AddComponent<GiftExchange>().codeInput = Add<UILabel>(root, "input"));
	}

	public static void Win()
	{
		Player.Prefab("Animal_FunctionDialogue/WinDlg/WinDlg", root =>
		{
			root.AddComponent<TweenPosition>();
			WinPanel win = root.AddComponent<WinPanel>();
			win.scoreLabel = Add<UILabel>(root, "score");
			win.title = Add<UILabel>(root, "title");
			win.thrGrayStars = new[] { Child(root, "star1"), Child(root, "star2"), Child(root, "star3") };
			win.firstItemPosition = win.firstItemPositionShared = Child(root, "first").transform;
			win.secondItemPosition = win.secondItemPositionShared = Child(root, "second").transform;
			win.shareBubble = Child(root, "shareBubble");
			win.heartSprite = Add<UISprite>(root, "heart");
			win.heartLabel = Add<UILabel>(root, "heartNum");
			win.goodSprite = Add<UISprite>(root, "good");
			win.goodLabel = Add<UILabel>(root, "goodNum");
		});
	}

	/// <summary>The level's start panel: number, target, stars (normal and limit form), buttons and the role list.</summary>
	public static void StartPanel(string name = "StartPanel")
	{
		Player.Prefab(Dir + "new_guankaxuanze/keepResourece/" + name, StartPanel);
	}

	static void StartPanel(GameObject root)
	{
		root.AddComponent<TweenPosition>().enabled = false;
		StartPanelBtn start = root.AddComponent<StartPanelBtn>();
		start.NormalNodesObject = Child(root, "Normal", false);
		start.title2 = Add<UILabel>(start.NormalNodesObject, "Title").gameObject;
		start.targetLabel = Add<UILabel>(start.NormalNodesObject, "Target");
		start.star1 = Child(start.NormalNodesObject, "Star1");
		start.star2 = Child(start.NormalNodesObject, "Star2");
		start.star3 = Child(start.NormalNodesObject, "Star3");
		start.LimitNodesObject = Child(root, "Limit", false);
		start.targetLabelLimit = Add<UILabel>(start.LimitNodesObject, "Target");
		start.MostLimitGoldLabel = Add<UILabel>(start.LimitNodesObject, "MostGold");
		start.HandleGameObject = Child(root, "Handle", false);
		start.scrollPanelPosition = Child(root, "ScrollPos");
		start.scrollPanelPosition_Limit = Child(root, "ScrollPosLimit");
		start.deleteBtn = Child(root, "DeleteButton");
		start.startBtn = Child(root, "StartButton");
		start.buttonScale = start.startBtn.AddComponent<UIButtonScale>();
		start.hearTargetObj = Child(start.startBtn, "HeartTarget");
		start.heartObject = Child(start.startBtn, "Heart");

		GameObject roles = Child(root, "RoleScrollPerfab");
		RoleScrollView view = roles.AddComponent<RoleScrollView>();
		view.LeftTipObject = Add<UISprite>(roles, "Left");
		view.RightTipObject = Add<UISprite>(roles, "Right");
		GameObject scroll = Child(roles, "Scroll View");
		scroll.AddComponent<UIPanel>();
		scroll.AddComponent<UIScrollView>();
		view.roleScripts = new RoleCellInfo[5];
		for (int i = 0; i < view.roleScripts.Length; i++)
		{
			GameObject cell = Child(scroll, "RoleCell" + i);
			cell.transform.localPosition = new Vector3(view.perWidth * i, 0, 0);
			RoleCellInfo role = view.roleScripts[i] = cell.AddComponent<RoleCellInfo>();
			role.roleNameLabel = Add<UILabel>(cell, "Name");
			role.roleDescLabel = Add<UILabel>(cell, "Desc");
			role.roleSkillSprite = Add<UISprite>(cell, "Skill");
			role.roleSkillStars = new UISprite[RoleCellInfo.LevelLimit];
			for (int s = 0; s < role.roleSkillStars.Length; s++) role.roleSkillStars[s] = Add<UISprite>(cell, "Star" + s);
			role.RoleUnOpenGameObject = Child(cell, "UnOpen");
			role.RoleOpendDescLabel = Add<UILabel>(role.RoleUnOpenGameObject, "Desc");
			role.RoleUseingGameObject = Child(cell, "Using");
			role.unLockObject = Child(cell, "UnLock");
			role.unLockGoldLabel = Add<UILabel>(role.unLockGoldObject = Child(role.unLockObject, "Gold"), "Label");
			role.unLockRmbLabel = Add<UILabel>(role.unLockRmbObject = Child(role.unLockObject, "Rmb"), "Label");
			role.upGradeObject = Child(cell, "UpGrade");
			role.upGradeGoldLabel = Add<UILabel>(role.upGradeGoldObject = Child(role.upGradeObject, "Gold"), "Label");
			role.upGradeRmbLabel = Add<UILabel>(role.upGradeRmbObject = Child(role.upGradeObject, "Rmb"), "Label");
			role.maxGradeObject = Child(cell, "MaxGrade");
			role.spriteObject = Child(cell, "Sprite");
			role.actionObject = Child(cell, "Action");
			role.roleScript = role.actionObject.AddComponent<PlayerRole>();
		}
		for (int i = 0; i < 2; i++)		// "Prop<n>": PropItem reads its line of frontpropitem from the name
		{
			GameObject item = Child(root, "Prop" + i);
			PropItem prop = item.AddComponent<PropItem>();
			prop.iconSp = item.AddComponent<UISprite>();
			item.AddComponent<UIButton>();
			item.AddComponent<UIButtonScale>();
			prop.prop_Num_Label = Add<UILabel>(item, "Num");
			prop.selectMarkObject = Child(item, "Select");
			prop.lockMarkObject = Child(item, "Lock");
			prop.buyButtonObject = Child(item, "Buy");
			prop.priceObject = Child(item, "Price");
		}
	}

	// Items are named "Item<n>": ShopPropItem reads its line of the goods list from the name.
	static GameObject ShopItems(GameObject root, string name, int count, bool props)
	{
		GameObject list = Child(root, name);
		for (int i = 0; i < count; i++)
		{
			GameObject item = Child(list, "Item" + i);
			ShopPropItem script = item.AddComponent<ShopPropItem>();
			script.isPropList = props;
			script.iconSprite = item.AddComponent<UISprite>();
			script.descLabel = Add<UILabel>(item, "Desc");
			script.priceLabel = Add<UILabel>(item, "Price");
			script.numLabel = Add<UILabel>(Child(item, "Num"), "Label");
		}
		return list;
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		if (!active) child.SetActive(false);
		return child;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}
}
