// The host's part of the LevelScene (the level map): a Unity scene file is not here, so this builds the
// objects that the map's scripts look up or are handed, as Unity would when it loads the scene.
using System;
using UnityEngine;
using static Dialogs;

public static class LevelScene
{

	/// <summary>Starts the game (StartScene), taps Start and runs until the map is up; returns its LevelUI.</summary>
	public static LevelUI Enter()
	{
		StartPanel start = StartScene.Start();
		Player.RunFrame();
		start.StartBtnClick(start.gameObject);
		return Reached();
	}

	/// <summary>Runs until the game has loaded the map and its scripts have started.</summary>
	public static LevelUI Reached()
	{
		Player.RunUntil(() => Application.loadedLevelName == "LevelScene", 5f);
		Player.RunFrame();
		Player.RunFrame();
		return GameObject.Find("LevelSceneUI").GetComponent<LevelUI>();
	}

	/// <summary>A tap on a button: NGUI gives it to active buttons only.</summary>
	public static bool Tap(GameObject button, Action handler)
	{
		for (Transform t = button.transform; t != null; t = t.parent) if (!t.gameObject.activeSelf) return false;
		handler();
		return true;
	}

	public static void Build()
	{
		int levels = UserInstanse.GetInstance().LevelData.Count;
		new GameObject("UICamera").AddComponent<Camera>();		//the map's camera, not tagged main
		var uiRoot = new GameObject("UI Root") { tag = "UIRoot" };
		GameObject scroll = Child(uiRoot, "Scroll View");
		scroll.AddComponent<UIPanel>();
		scroll.AddComponent<UIScrollView>();
		GameObject guanka = Child(scroll, "guanka");
		for (int n = 1; n <= levels; n++) LevelButton(guanka, n);
		Child(scroll, "top_limit_position").transform.localPosition = new Vector3(0, (levels + 2) * 200, 0);
		Chest(scroll, 0);

		GameObject cloudRoot = Child(scroll, "Cloud");
		BarrCloudEffect cloud = cloudRoot.AddComponent<BarrCloudEffect>();
		cloud.CloudObject = Child(cloudRoot, "CloudObject");
		cloud.CloudTexture = Child(cloud.CloudObject, "CloudTexture").AddComponent<UITexture>();
		cloud.CloudPosObject = Child(cloudRoot, "CloudPos");
		for (int i = 0; i < Configuration.GetOpenBarrInfoLenght(); i++) ChapterLock(cloudRoot, i);

		GameObject ui = Child(uiRoot, "LevelSceneUI");
		ui.SetActive(false);
		LevelUI level = ui.AddComponent<LevelUI>();
		level.moneyLabel = Child(ui, "MoneyLabel").AddComponent<UILabel>();
		level.heartNumberLabel = Child(ui, "HeartLabel").AddComponent<UILabel>();
		level.restoreHeartLabel = Child(ui, "RestoreLabel").AddComponent<UILabel>();
		Child(ui, "PowerSp").AddComponent<UISprite>();
		Child(ui, "MoneySp").AddComponent<UISprite>();
		level.headObject = Child(ui, "head");
		level.CatHeadSprite = level.headObject.AddComponent<UISprite>();
		level.oneGiftObject = Child(ui, "OneGift");
		Child(ui, "ExchangeButton").AddComponent<GiftExchange>();	//its ClickAction opens the gift code dialog
		Child(ui, "Complete");
		ui.SetActive(true);
	}

	// guanka/<n>: the button of level n (1-based) with its three gray stars hui<i> and their lit stars xing<i>
	static void LevelButton(GameObject guanka, int n)
	{
		GameObject go = Child(guanka, n.ToString());
		go.transform.localPosition = new Vector3(0, n * 200, 0);
		go.AddComponent<UIButtonScale>().enabled = false;
		BarrButton button = go.AddComponent<BarrButton>();
		GameObject bk = Child(go, "bk");
		button.barrBkSp = bk.AddComponent<UISprite>();
		bk.AddComponent<UIButton>();
		var gray = new GameObject[3];
		var lit = new GameObject[3];
		for (int i = 1; i <= 3; i++)
		{
			gray[i - 1] = Child(go, "hui" + i, false);
			lit[i - 1] = Child(gray[i - 1], "xing" + i, false);
			lit[i - 1].AddComponent<UISprite>();
		}
		button.gray1Sp = gray[0]; button.gray2Sp = gray[1]; button.gray3Sp = gray[2];
		button.hight1Sp = lit[0]; button.hight2Sp = lit[1]; button.hight3Sp = lit[2];
	}

	// baoxiang<n>: a star chest with its closed, open (stars shown) and touchable states
	static void Chest(GameObject scroll, int index)
	{
		GameObject go = Child(scroll, "baoxiang" + index);
		GiftBox box = go.AddComponent<GiftBox>();
		box.giftBoxClose = Child(go, "close");
		box.giftBoxOpen = Child(go, "open");
		box.giftBoxTouch = Child(go, "touch");
		box.showStarLabel = Child(box.giftBoxOpen, "StarLabel").AddComponent<UILabel>();
		box.showStarSp = Child(box.giftBoxOpen, "StarSp").AddComponent<UITexture>();
	}

	// BarrOpenIndex<i>: chapter lock i (a line of BarrOpenInfo), under the cloud that it sends MoveCloudEffect to
	static void ChapterLock(GameObject cloudRoot, int index)
	{
		GameObject go = Child(cloudRoot, "BarrOpenIndex" + index);
		BarrAreaScript area = go.AddComponent<BarrAreaScript>();
		area.RightSilkObject = Child(go, "RightSilk", false);
		area.LeftSilkObject = Child(go, "LeftSilk", false);
		area.RightTweenScript = area.RightSilkObject.AddComponent<TweenPosition>();
		area.LeftTweenScript = area.LeftSilkObject.AddComponent<TweenPosition>();
		area.RightTweenScript.enabled = area.LeftTweenScript.enabled = false;
		area.LockGrayGameObject = Child(go, "LockGray", false);
		area.LockButtonGameObject = Child(go, "LockButton", false);
		area.LockEffectGameObject = Child(go, "LockEffect", false);
		area.CountNumBKObject = Child(go, "CountBk", false);
		area.CountNumLabel = Child(area.CountNumBKObject, "CountLabel").AddComponent<UILabel>();
	}
}
