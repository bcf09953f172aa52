// The host's part of the dialogs (their art and layout are not here): prefabs put at the Resources
// paths that DialogManager and the scripts load, with their scripts and the children and fields the
// scripts use.
using UnityEngine;

public static class Dialogs
{
	/// <summary>
	/// Prefix shared by most paths below; Tips, Setting, GiftExchange and Win spell the same
	/// "Animal_FunctionDialogue/" out in full, so a change to this constant does not reach those
	/// four.
	/// </summary>
	const string Dir = "Animal_FunctionDialogue/";

	/// <summary>Every dialog and tip prefab at its Resources path, as Unity's assets are there from the start.</summary>
	public static void Put()
	{
		Shop();
		// The shop tip gets only its tween and script, with no children, so ShopTipScript is
		// handed no labels or sprites from here.
		Player.Prefab(Dir + "new_shangdian/keepResourece/ShopTipPerfab", root =>
		{
			root.AddComponent<TweenPosition>();
			root.AddComponent<ShopTipScript>();
		});
		Tips();
		// The three gift panels differ only in their path and in the shopPropType their GiftScript
		// is given; nothing else in them is set.
		Gift("BigGiftPanelMM", SHOP_PROP_TYPE.SHOP_BIG_GIFT_TYPE);
		Gift("SmallGiftPanelMM", SHOP_PROP_TYPE.SHOP_SMALL_GIFT_TYPE);
		Gift("OneGiftPanelMM", SHOP_PROP_TYPE.SHOP_ONE_GIFT_TYPE);
		foreach (string name in new[] { "StartPanel", "StartPanel_MM", "StartPanel_xiaowo", "StartPanel_Limit", "StartPanel_Limit_MM", "StartPanel_Limit_xiaowo" })
		{
			// All six names get the same tree from StartPanel, so a field added there shows up in
			// every normal, limit and channel variant at once.
			Player.Prefab(Dir + "new_guankaxuanze/keepResourece/" + name, StartPanel);		// the channels' panels (SDKCONF) are the default's
		}
		Setting();
		GiftExchange();
		Win();
		Map();
		Task();
		Login();
		Pause("GamePausePerfab");
		Pause("GamePausePerfab_MM");		// its three-star pass is the panel's BuyThreeStarAction
		Tuition();
		Play();
		foreach (string about in new[] { "new_bangzhuguanyu/guanyu", "new_shuoming/keepResource/shuoming" })		// About, and the start panel's explanation
		{
			// Both paths get an AboutPanel whose returnBtn is a fresh, active, empty child named
			// "returnBtn".
			Player.Prefab(Dir + about, root => root.AddComponent<AboutPanel>().returnBtn = Child(root, "returnBtn"));
		}
		// The steps-left and time-left tips are built alike: an SurpTip on a bare root.
		Player.Prefab(Dir + "shengyutishi/bushushengyu", root => root.AddComponent<SurpTip>());
		Player.Prefab(Dir + "shengyutishi/shijianshengyu", root => root.AddComponent<SurpTip>());
		Player.Prefab(Dir + "new_tankuang/keepResourece/tishikuang_jiesuo", root => root.AddComponent<BuyUnlockStarsScript>());
	}

	/// <summary>The shop (DialogManager.PopBuyMoneyDialog): its prop and money lists.</summary>
	static void Shop()
	{
		Player.Prefab(Dir + "new_shangdian/keepResourece/ShopPerfab", root =>
		{
			root.AddComponent<TweenPosition>();
			ShopPanel shop = root.AddComponent<ShopPanel>();
			// PropSelect and MoneySelect are plain active objects with no sprite component, even
			// though the fields are named for sprites.
			shop.propSelectSp = Child(root, "PropSelect");
			shop.moneySelectSp = Child(root, "MoneySelect");
			// Eight prop items (Item0 to Item7) under PropList and four money items (Item0 to
			// Item3) under MoneyList; each list numbers its items from 0 again.
			shop.propListObject = ShopItems(root, "PropList", 8, true);
			shop.moneyListObject = ShopItems(root, "MoneyList", 4, false);
		});
	}

	/// <summary>A gift panel (big, small or one-level gift) that sells its gift of the given type.</summary>
	static void Gift(string name, SHOP_PROP_TYPE type)
	{
		Player.Prefab(Dir + "new_libao/keepResourece/" + name, root =>
		{
			root.AddComponent<TweenPosition>();
			root.AddComponent<GiftScript>().shopPropType = type;
		});
	}

	/// <summary>The word tip and the goods tip (DialogManager.PopTipWordDlg, Manager.SetTipTitles).</summary>
	static void Tips()
	{
		Player.Prefab("Animal_FunctionDialogue/new_tankuang/keepResourece/WordTipDlg", root =>
		{
			WordTipDlg tip = root.AddComponent<WordTipDlg>();
			// The title label and back texture are direct children "title" and "back" of the tip's
			// root.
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

	static void Setting()
	{
		Player.Prefab("Animal_FunctionDialogue/new_shezhi/keepResourece/SettingDialog", root =>
		{
			// A disabled TweenPosition gets no Update, so this dialog's tween stays still until
			// something enables it, unlike the shop's, the gifts' and the win dialog's, which are
			// added enabled.
			root.AddComponent<TweenPosition>().enabled = false;
			SettingScript setting = root.AddComponent<SettingScript>();
			setting.musicSlider = Add<UISlider>(root, "music");
			setting.audioSlider = Add<UISlider>(root, "audio");
			// Commands' "set" on a slider assigns value and then calls onChange, so these two
			// hooks are what turn a typed "set" into a volume change.
			setting.musicSlider.onChange = setting.ChangeMusicVolume;
			setting.audioSlider.onChange = setting.ChangeAudioVolume;
		});
	}

	static void GiftExchange()
	{
		Player.Prefab("Animal_FunctionDialogue/new_libao/keepResourece/duihuan", root =>
		{
			root.AddComponent<TweenPosition>().enabled = false;
			// codeInput is a UILabel, not an input field, so Commands' "set" on this object writes
			// the code straight into its text.
			root.AddComponent<GiftExchange>().codeInput = Add<UILabel>(root, "input");
		});
	}

	static void Win()
	{
		Player.Prefab("Animal_FunctionDialogue/WinDlg/WinDlg", root =>
		{
			root.AddComponent<TweenPosition>();
			WinPanel win = root.AddComponent<WinPanel>();
			win.scoreLabel = Add<UILabel>(root, "score");
			win.title = Add<UILabel>(root, "title");
			// The gray stars are ordered star1, star2, star3 in the array, so index 0 is the first
			// star.
			win.thrGrayStars = new[] { Child(root, "star1"), Child(root, "star2"), Child(root, "star3") };
			// Each item-position field and its shared twin get the same Transform, so the shared
			// and unshared layouts put items at the same spot.
			win.firstItemPosition = win.firstItemPositionShared = Child(root, "first").transform;
			win.secondItemPosition = win.secondItemPositionShared = Child(root, "second").transform;
			win.shareBubble = Child(root, "shareBubble");
			win.heartSprite = Add<UISprite>(root, "heart");
			win.heartLabel = Add<UILabel>(root, "heartNum");
			win.goodSprite = Add<UISprite>(root, "good");
			win.goodLabel = Add<UILabel>(root, "goodNum");
		});
	}

	/// <summary>The map's power tip and star chest dialog.</summary>
	static void Map()
	{
		Player.Prefab(Dir + "new_tankuang/keepResourece/tishikuang_tili", root =>
		{
			root.AddComponent<BuyPowerTipScript>();
			root.AddComponent<TweenPosition>().enabled = false;
		});
		Player.Prefab(Dir + "new_baoxiangUI/baoxiang_UI", root =>
		{
			PassBarrDlg dlg = root.AddComponent<PassBarrDlg>();
			root.AddComponent<TweenPosition>().enabled = false;
			dlg.starNumLabel = Child(root, "StarNum").AddComponent<UILabel>();
			dlg.barrIndexLabel = Child(root, "BarrIndex").AddComponent<UILabel>();
			dlg.cellList = new CellGiftDlg[3];
			// Three cells named cell0 to cell2; the array length is what fixes the count at three.
			for (int i = 0; i < dlg.cellList.Length; i++) dlg.cellList[i] = Cell(Child(root, "cell" + i));
		});
	}

	static CellGiftDlg Cell(GameObject go)
	{
		CellGiftDlg cell = go.AddComponent<CellGiftDlg>();
		cell.starSprite = Child(go, "Star").AddComponent<UISprite>();
		cell.starNumLabel = Child(go, "StarNum").AddComponent<UILabel>();
		cell.awardSprites = new UISprite[2];
		cell.awardLabels = new UILabel[2];
		for (int i = 0; i < 2; i++)
		{
			// award0 and award1 start inactive, so GameObject.Find, and with it Commands' "send"
			// and "set", misses them and their Icon and Num until something activates them.
			GameObject award = Child(go, "award" + i, false);
			cell.awardSprites[i] = Child(award, "Icon").AddComponent<UISprite>();
			cell.awardLabels[i] = Child(award, "Num").AddComponent<UILabel>();
		}
		// The three state objects start inactive alike, so a fresh cell shows none of gray, get or
		// got until its script turns one on.
		cell.grayGetObject = Child(go, "GrayGet", false);
		cell.getButtonObject = Child(go, "GetButton", false);
		cell.markGotObject = Child(go, "Got", false);
		return cell;
	}

	/// <summary>The daily tasks: a cell a task.</summary>
	static void Task()
	{
		Player.Prefab(Dir + "new_meirirenwu/meirirenwu", root =>
		{
			// TaskDlg is added with no fields set; the seven cells below are reached only through
			// their own TaskCell components.
			root.AddComponent<TaskDlg>();
			root.AddComponent<TweenPosition>();
			// Seven cells, task0 to task6, each with its four labels and sprites plus the Go, Get
			// and Got buttons as active children.
			for (int i = 0; i < 7; i++)
			{
				TaskCell cell = Child(root, "task" + i).AddComponent<TaskCell>();
				cell.AwardSprite = Add<UISprite>(cell.gameObject, "Icon");
				cell.AwardNumLabel = Add<UILabel>(cell.gameObject, "Num");
				cell.TaskDescLabel = Add<UILabel>(cell.gameObject, "Desc");
				cell.TaskFinishNumLabel = Add<UILabel>(cell.gameObject, "Finish");
				cell.GoButtonObject = Child(cell.gameObject, "Go");
				cell.GetButtonObject = Child(cell.gameObject, "Get");
				cell.GotMarkObject = Child(cell.gameObject, "Got");
			}
		});
	}

	/// <summary>The seven-day login award: an item a day.</summary>
	static void Login()
	{
		Player.Prefab(Dir + "LoginAwardDialog/keepResource/LoginAwardDialog", root =>
		{
			root.AddComponent<TweenPosition>().enabled = false;
			LoginDialog dialog = root.AddComponent<LoginDialog>();
			dialog.awardEffect = Child(root, "Effect");
			// The award sprite sits on the Effect object itself, so showing or hiding the effect
			// also shows or hides the sprite.
			dialog.awardSprite = dialog.awardEffect.AddComponent<UISprite>();
			// One item per day, item0 to item6; Day, Button and Mark start inactive in each.
			for (int i = 0; i < 7; i++)
			{
				LoginItem item = Child(root, "item" + i).AddComponent<LoginItem>();
				item.iconSprite = Add<UISprite>(item.gameObject, "Icon");
				item.awardNumLabel = Add<UILabel>(item.gameObject, "Num");
				item.DayObject = Child(item.gameObject, "Day", false);
				item.ButtonObject = Child(item.gameObject, "Button", false);
				item.markObject = Child(item.gameObject, "Mark", false);
			}
		});
	}

	static void Pause(string name)
	{
		// The pause panels get no TweenPosition, unlike most dialogs here.
		Player.Prefab(Dir + "new_pause/keepResource/" + name, root =>
		{
			GamePausePanel pause = root.AddComponent<GamePausePanel>();
			pause.continueBtn = Child(root, "Continue");
			pause.againBtn = Child(root, "Again");
			pause.homeBtn = Child(root, "Home");
			pause.BuySmallGiftBtn = Child(root, "SmallGift");
			pause.BuyTimeBtn = Child(root, "BuyTime");
			pause.BuyStepBtn = Child(root, "BuyStep");
		});
	}

	/// <summary>The tutorial's panel (the girl with her pages, the hand, the unlocked prop) and the collider that blocks the map behind it.</summary>
	static void Tuition()
	{
		Player.Prefab(Dir + "new_xinshou/keepResourece/TuitionPanel", root =>
		{
			TuitionScript t = root.AddComponent<TuitionScript>();
			t.girlObject = Child(root, "Girl");
			t.girlDescLabel = Add<UILabel>(t.girlObject, "Desc");
			t.BoradGameObject = Child(t.girlObject, "Board");
			t.chuyinObject = Child(root, "Chuyin");
			// The Animator goes on Chuyin, not on Girl, so GirlAnimator drives the Chuyin object.
			t.GirlAnimator = t.chuyinObject.AddComponent<Animator>();
			t.handleObject = Child(root, "Hand");
			t.playTouchObject = Child(root, "PlayTouch");
			t.unLockPropObject = Child(root, "UnLockProp");
			t.unLockPropIcon = Add<UISprite>(t.unLockPropObject, "Icon");
			t.propDescLabel = Add<UILabel>(t.unLockPropObject, "Desc");
			t.propNumLabel = Add<UILabel>(t.unLockPropObject, "Num");
		});
		// A BoxCollider added with its default size.
		Player.Prefab(Dir + "new_xinshou/keepResourece/BoxColliderParent", root => root.AddComponent<BoxCollider>());
	}

	/// <summary>The play's revive tips (normal and limit), with the price they ask, and the lose dialog.</summary>
	static void Play()
	{
		foreach (string path in new[] { "FailTipPerfab", "FailTipPerfab_jixian" })
		{
			Player.Prefab(Dir + "new_failTip/keepResourece/" + path, root =>
			{
				root.AddComponent<TweenPosition>();
				FailTipDlg fail = root.AddComponent<FailTipDlg>();
				fail.tipLabel = Add<UISprite>(root, "TipLabel");
				fail.propSprite = Add<UISprite>(root, "PropSprite");
				fail.moneyLabel = Add<UILabel>(root, "MoneyLabel");
				// Preset here so the tip shows 100 before any script writes the label.
				fail.moneyLabel.text = "100";
			});
		}
		Player.Prefab(Dir + "FailDlg/FailKeep/FailDlg", root =>
		{
			root.AddComponent<TweenPosition>();
			LosePanel lose = root.AddComponent<LosePanel>();
			lose.NormalNodesObject = Child(root, "Normal", false);
			lose.LimitNodesObject = Child(root, "Limit", false);
			// These three labels hang under the inactive Limit node, so they stay inactive in the
			// hierarchy until Limit is shown.
			lose.CurrentGoldLabel = Add<UILabel>(lose.LimitNodesObject, "Gold");
			lose.MostGoldLabel = Add<UILabel>(lose.LimitNodesObject, "MostGold");
			lose.MoneyNumLabel = Add<UILabel>(lose.LimitNodesObject, "Money");
			// Builds the path FailBK/juesexingxiang under the root with no components; nothing
			// keeps a reference to it.
			Child(Child(root, "FailBK"), "juesexingxiang");
		});
	}

	/// <summary>The level's start panel: number, target, stars (normal and limit form), buttons and the role list.</summary>
	static void StartPanel(GameObject root)
	{
		root.AddComponent<TweenPosition>().enabled = false;
		StartPanelBtn start = root.AddComponent<StartPanelBtn>();
		// Normal and Limit both start inactive, so neither form is visible until StartPanelBtn
		// activates one.
		start.NormalNodesObject = Child(root, "Normal", false);
		// title2 holds the label's GameObject rather than the UILabel.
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
			// Cells are laid out in a row by index with the RoleScrollView's own perWidth. For
			// example, RoleCell2 sits at x = 2 × perWidth and RoleCell0 at 0.
			cell.transform.localPosition = new Vector3(view.perWidth * i, 0, 0);
			RoleCellInfo role = view.roleScripts[i] = cell.AddComponent<RoleCellInfo>();
			role.roleNameLabel = Add<UILabel>(cell, "Name");
			role.roleDescLabel = Add<UILabel>(cell, "Desc");
			role.roleSkillSprite = Add<UISprite>(cell, "Skill");
			// One star sprite per level up to RoleCellInfo.LevelLimit, named Star0 to
			// Star(LevelLimit - 1).
			role.roleSkillStars = new UISprite[RoleCellInfo.LevelLimit];
			for (int s = 0; s < role.roleSkillStars.Length; s++) role.roleSkillStars[s] = Add<UISprite>(cell, "Star" + s);
			role.RoleUnOpenGameObject = Child(cell, "UnOpen");
			role.RoleOpendDescLabel = Add<UILabel>(role.RoleUnOpenGameObject, "Desc");
			role.RoleUseingGameObject = Child(cell, "Using");
			role.unLockObject = Child(cell, "UnLock");
			// The assignment inside the call stores the Gold object and puts the UILabel on a
			// grandchild, UnLock/Gold/Label; the three lines that follow build Rmb and UpGrade the
			// same way.
			role.unLockGoldLabel = Add<UILabel>(role.unLockGoldObject = Child(role.unLockObject, "Gold"), "Label");
			role.unLockRmbLabel = Add<UILabel>(role.unLockRmbObject = Child(role.unLockObject, "Rmb"), "Label");
			role.upGradeObject = Child(cell, "UpGrade");
			role.upGradeGoldLabel = Add<UILabel>(role.upGradeGoldObject = Child(role.upGradeObject, "Gold"), "Label");
			role.upGradeRmbLabel = Add<UILabel>(role.upGradeRmbObject = Child(role.upGradeObject, "Rmb"), "Label");
			role.maxGradeObject = Child(cell, "MaxGrade");
			role.spriteObject = Child(cell, "Sprite");
			role.actionObject = Child(cell, "Action");
			// The Animator goes on Action before PlayerRole, so the role script finds it already
			// there.
			role.actionObject.AddComponent<Animator>();
			role.roleScript = role.actionObject.AddComponent<PlayerRole>();
		}
		// Two items, Prop0 and Prop1, so only the first two lines of frontpropitem are read.
		for (int i = 0; i < 2; i++)		// "Prop<n>": PropItem reads its line of frontpropitem from the name
		{
			GameObject item = Child(root, "Prop" + i);
			PropItem prop = item.AddComponent<PropItem>();
			// Icon, button and button scale all sit on the item itself, so a tap and the icon
			// share one object.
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
			// The count label is a grandchild, Num/Label, not a direct child.
			script.numLabel = Add<UILabel>(Child(item, "Num"), "Label");
		}
		return list;
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		// A new object is made on every call without looking for one of the same name, so two
		// calls with one name make two siblings.
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		// The object is deactivated before any component is added, so components added later get
		// their Awake only once it is activated.
		if (!active) child.SetActive(false);
		return child;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		// The component sits on a new child, never on parent itself; the caller reaches the child
		// through the returned component's gameObject.
		return Child(parent, name).AddComponent<T>();
	}
}
