// The host's part of the PlayScene: a Unity scene file is not here, so this builds the objects that
// the play scripts look up by name or are handed, and the prefabs they load, as Unity would when the
// game loads "PlayScene". Load(level) gets there as the game does: the start, a level chosen
// (UserInstanse.SetChooseIndex, ReadBarrInfo as StartPanelBtn.StartGame), the scene loaded, the
// bubbles shown and the first tap that starts the round.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayScene
{
	/// <summary>The roles' play prefabs, at RoleManager's paths under Animal_PlayScene/Animal_Animation.</summary>
	static readonly string[] Roles = { "xin_juese1/daiji/qiqiObject", "xn_juese4/daiji/ChuYinObject", "xin_juese2/daiji/dabaiObject", "xn_juese5/daiji/lufeiObject", "xn_juese3/daiji/gangtiexiaObject" };

	public GameObject TouchLayer { get { return GameObject.Find("UI Root/TouchLayer"); } }
	public GameObject SwapButton { get { return GameObject.Find("ExChangeButton"); } }
	public PlayerRole Role { get { return SlidePlayPanel.Instance.myPlayerRole; } }
	/// <summary>The role's Animator value: 2 shoot, 4 lose, 5 win (the clip whose end event the host sends).</summary>
	public int RoleAction { get { return Role.GetComponent<Animator>().GetInteger("Girl_Idl_State"); } }
	public static IEnumerable<BubbleBaseScript> Bubbles { get { return BubbleGenerate.Instance.allBubbleScriptsArr.Cast<BubbleBaseScript>(); } }

	public static PlayScene Load(int levelIndex)
	{
		StartScene.Start();
		Player.RunFrame();
		UserInstanse.GetInstance().SetChooseIndex(levelIndex);
		UserInstanse.GetInstance().ReadBarrInfo();
		return Enter(() => DialogManager.LoadNextScene("PlayScene"));
	}

	/// <summary>The scene built when the game loads it (asked for by load), the bubbles shown and the round started by the first tap.</summary>
	public static PlayScene Enter(System.Action load)
	{
		var scene = new PlayScene();
		load();
		Player.RunUntil(() => SlidePlayPanel.Instance != null && SlidePlayPanel.Instance.isTargetShowMiddle, 10f);
		scene.Tap(Vector3.zero);
		Player.RunUntil(() => SlidePlayPanel.Instance.IsCanShootBubbleState(), 5f);
		Player.RunSeconds(0.1f);
		return scene;
	}

	/// <summary>A touch of the screen at a world point (a touch has no depth): down, drag (aim) and up on the TouchLayer.</summary>
	public void Tap(Vector3 worldPoint)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(worldPoint);
		Input.mousePosition = new Vector3(screen.x, screen.y, 0);
		TouchLayer.SendMessage("OnMouseDown");
		TouchLayer.SendMessage("OnMouseDrag");
		TouchLayer.SendMessage("OnMouseUp");
	}

	/// <summary>One shot: the tap, the shoot clip's end event, then frames until the bubble has landed.</summary>
	public void Shoot(Vector3 worldPoint)
	{
		Tap(worldPoint);
		Player.RunFrame();
		Role.gameObject.SendMessage("ShootFinishAction");
		Player.RunUntil(() => !StrikeManager.Instance.GetStrikeState(), 3f);
	}

	/// <summary>The prefabs that play loads: each role, the target panel, the bosses and the effects that scripts drive.</summary>
	public static void Put()
	{
		foreach (string role in Roles) Player.Prefab("Animal_PlayScene/Animal_Animation/" + role, root => { root.AddComponent<Animator>(); root.AddComponent<PlayerRole>(); });
		Player.Prefab("Animal_FunctionDialogue/new_mubiaokuang/mubiaokuang", root =>
		{
			BarrTargetScript target = root.AddComponent<BarrTargetScript>();
			target.biaotiAlphaTween = Part<TweenAlpha>(root, "biaoti");
			target.dikuangAlphaTween = Part<TweenAlpha>(root, "dikuang");
			target.xiabianPosTween = Part<TweenPosition>(root, "xiabian");
			target.shangbianPosTween = Part<TweenPosition>(root, "shangbian");
			target.targetLabel = Part<UILabel>(root, "TargetLabel");
			target.titleSprite = Part<UISprite>(root, "TitleSprite");
		});
		Player.Prefab("Animal_Effects/SlideEffect/tuowei", root => { root.AddComponent<tuowei_Poollable>(); root.AddComponent<SkillEnergyMove>(); });
		Player.Prefab("Animal_PlayScene/Animal_Boss/Boss1_Animation/GameObject", root => Boss(root, "07", "08"));
		Player.Prefab("Animal_PlayScene/Animal_Boss/Boss2_Animation/BOSS2GameObject", root => Boss(root, "Boss2EffectPosition"));
		Player.Prefab("Animal_PlayScene/Animal_Boss/Boss3_Animation/Boss3Object", root => Boss(root, "MousePosition", "LeftPosition", "RightPosition"));
		Player.Prefab("Animal_Effects/xiaowuguiEffect/TutoriPerfab", root =>
		{
			root.tag = "TutoriPerfabTag";
			root.AddComponent<BoxCollider>().size = new Vector3(1f, 0.6f, 4f);	//deep enough to meet the shots' plane from the turtle's (z -1.8)
			root.AddComponent<TutorAnimScript>();
			Part<Animator>(root, "Turtle");
		});
		Player.Prefab("Animal_Effects/BingdongEffect/BingdongPerfab", root => root.AddComponent<Animator>());
		Player.Prefab("Animal_Effects/ShayuEffect/ThunderEffect", root => root.AddComponent<ThunderControll>());
	}

	public static void Build()
	{
		Camera camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		camera.orthographicSize = 6.4f;
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject uiRoot = new GameObject("UI Root") { tag = "UIRoot" };
		GameObject ui = Part<Transform>(uiRoot, "UILayer").gameObject;
		Part<Transform>(ui, "TopUIParent/TopUIMoveParent");
		Part<Transform>(ui, "BottomSprite/BottomProps");
		Part<UISprite>(Part<UILabel>(ui, "BottomSprite/SurpNumSprite/SurpStepLabel").gameObject, "Sprite");
		Part<Transform>(ui, "DragScorePosition");

		GameObject other = Part<Transform>(new GameObject("PlayLayer"), "LogicParent/OtherContainer").gameObject;
		Place(other, "PositionParent/StrikeObject", 0, -4.5f);
		Place(other, "PositionParent/FirstPosition", 0, -4.5f);
		Place(other, "PositionParent/SecondPosition", -1.2f, -5.3f);
		Place(other, "PositionParent/old_ShowStopPosition", 0, 2f);
		Place(other, "PositionParent/old_FastestPosition", 0, 3f);
		Place(other, "PositionParent/old_ConstantPosition", 0, 1f);
		Place(other, "PositionParent/old_SlowldPositon", 0, -1f);
		Part<Animator>(Place(other, "PositionParent/old_DieLinePositon", 0, -3f).gameObject, "DeadLine");
		Place(other, "PositionParent/new_HeightPositon", 0, 2.5f);
		Place(other, "PositionParent/new_LowPositon", 0, 1f);
		Part<Transform>(other, "EmitterParent");
		Border("LeftBorder", -4.34f);
		Border("RightBorder", 4.34f);

		GameObject manager = new GameObject("PlayManager");
		manager.AddComponent<CollideParam>().newModelStopY = 2f;
		manager.AddComponent<ManageBottomBubble>();
		manager.AddComponent<ManagerPool>();
		manager.AddComponent<StrikeManager>();

		PlayUIScript playUI = ui.AddComponent<PlayUIScript>();
		playUI.moneyLabel = Part<UILabel>(ui, "MoneyLabel");
		playUI.GrayStar1 = Part<Transform>(ui, "GrayStar1").gameObject;
		playUI.GrayStar2 = Part<Transform>(ui, "GrayStar2").gameObject;
		playUI.GrayStar3 = Part<Transform>(ui, "GrayStar3").gameObject;
		playUI.TargetObject = Part<Transform>(ui, "Target").gameObject;
		playUI.star1Sp = Part<UISprite>(ui, "Star1");
		playUI.star2Sp = Part<UISprite>(ui, "Star2");
		playUI.star3Sp = Part<UISprite>(ui, "Star3");
		playUI.star1Sp.enabled = playUI.star2Sp.enabled = playUI.star3Sp.enabled = false;	//lit as the score reaches each
		playUI.scoreSp = Part<UISprite>(ui, "Score");
		playUI.bossBloodBk = Part<Transform>(ui, "BossBlood").gameObject;
		playUI.bossBloodHightSp = Part<UISprite>(playUI.bossBloodBk, "Hight");
		playUI.pauseButton = Part<UIButtonScale>(ui, "PauseButton");
		GameObject helpUI = Part<Transform>(ui, "HelpParent").gameObject;
		helpUI.SetActive(false);
		HelpController help = helpUI.AddComponent<HelpController>();
		help.help_1_Obj = Part<Transform>(helpUI, "Help1").gameObject;
		help.help_2_Obj = Part<Transform>(helpUI, "Help2").gameObject;
		help.help_3_Obj = Part<Transform>(helpUI, "Help3").gameObject;
		help.helpKindSprite = Part<UISprite>(helpUI, "HelpKind");
		help.helpNumLabel = Part<UILabel>(helpUI, "HelpKind/HelpNum");
		help.targetSprite = Part<UISprite>(helpUI, "TargetKind");
		helpUI.SetActive(true);
		SkillButton skill = Part<SkillButton>(ui, "BottomSprite/JiNengParent/JiNeng");
		skill.skillSprite = Part<UISprite>(skill.gameObject, "Icon");
		skill.cullingSprite = Part<UISprite>(skill.gameObject, "Culling");
		skill.buttonScript = skill.gameObject.AddComponent<UIButton>();
		playUI.bottomPropItems = new[] { "ShootButton", "HammarButton", "FireButton", "BrushButton", "LockLineButton", "CrossButton" }
			.Select((name, i) => BottomProp(ui, name, (SHOP_PROP_TYPE)new[] { 1, 5, 6, 9, 8, 7 }[i])).ToArray();

		GameObject slide = Part<Transform>(other.transform.parent.gameObject, "SlidePanel").gameObject;
		slide.transform.position = new Vector3(0, 6f, 1f);			//the bubble layer at local z -1, where every limit stage puts it: bubbles, shots and walls meet at z 0
		slide.AddComponent<SlidePlayPanel>();
		slide.AddComponent<PlayModelLogic>();
		slide.AddComponent<BossController>();
		BubbleGenerate generate = Part<BubbleGenerate>(slide, "BubbleGenerate");
		generate.transform.localPosition = new Vector3(0, 0, -1f);
		generate.pubbleKindPrefabs = Enumerable.Range(1, (int)PubbleColorType.PUBBLE_MONEY_TYPE).Select(BubblePrefab).ToArray();
		generate.specialKindPerfabs = new[] { BubblePrefab((int)PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE) };
		generate.ribandSilkObject = Player.Prefab(null, root => { });
		generate.markTopPanel = Part<Transform>(generate.gameObject, "TopPanel").gameObject;
		BoxCollider top = Part<BoxCollider>(generate.markTopPanel, "TopPanelSprite");
		top.size = new Vector3(8f, 1f, 1f);
		top.transform.localPosition = new Vector3(0, 0.5f, 0);
		generate.bubbleLayer = 1 << LayerMask.NameToLayer("PlayObject");
		generate.FlickerGameObject = Player.Prefab(null, root => { });
		generate.BubbleSelfScoreLabels = Enumerable.Range(0, 4).Select(i => Player.Prefab(null, root =>
		{
			root.AddComponent<ScoreLabelPoolableObject>().PoolVaildString = "score" + i;
			Part<UILabel>(root, "Label");
		})).ToArray();
		generate.ComboRewardScoreLabels = new GameObject[4];
		generate.ComboSoundType = new AUDIO_TYPE[4];
		generate.ComboExtraScoreObject = Player.Prefab(null, root =>
		{
			root.name = "combosprite";
			ComboScript combo = root.AddComponent<ComboScript>();
			combo.TimesLabel = Part<UILabel>(root, "Times");
			combo.ScoreLabel = Part<UILabel>(root, "Score");
		});

		GameObject cannon = Part<Animator>(other, "Cannon").gameObject;
		cannon.transform.position = new Vector3(0, -4.5f, 0);
		cannon.AddComponent<CannonScript>();
		DrawLinePoint aim = Part<DrawLinePoint>(other, "AimLine");
		aim.allPointsRenders = Enumerable.Range(0, 15).Select(i => Part<SpriteRenderer>(aim.gameObject, "Point" + i)).ToArray();
		aim.allLinePoints = aim.allPointsRenders.Select(r => r.gameObject).ToArray();
		aim.colorTextures = Enumerable.Range(0, 7).Select(i => new Texture2D(2, 2)).ToArray();
		TouchManager touch = Part<TouchManager>(uiRoot, "TouchLayer");
		touch.drawLineScript = aim;
		touch.cannonTransform = cannon.transform;

		PlayGroundBk ground = new GameObject("PlayGround").AddComponent<PlayGroundBk>();
		ground.groundSprite = Part<SpriteRenderer>(ground.gameObject, "Ground");
		ground.bottomSprite = Part<SpriteRenderer>(ground.gameObject, "Taizi");
		ground.topTexture = Part<UITexture>(ground.gameObject, "Top");
		ground.bottomTexture = Part<UITexture>(ground.gameObject, "Bottom");
		ground.bgTransform = ground.groundSprite.transform;
		Part<ExChangeButton>(other, "ExChangeButton");
	}

	/// <summary>The bubble of a type as pubbleKindPrefabs holds it (a pooled prefab, one per type).</summary>
	static GameObject BubblePrefab(int type)
	{
		return Player.Prefab(null, root =>
		{
			root.tag = "Play Object";
			root.layer = LayerMask.NameToLayer("PlayObject");
			BubbleBaseScript bubble;
			if (type == (int)PubbleColorType.PUBBLE_ROTATE_WHEEL_TYPE) bubble = root.AddComponent<BubbleRollScript>();
			else if (type <= (int)PubbleColorType.PUBBLE_RED_TYPE || type == (int)PubbleColorType.PUBBLE_MONEY_TYPE) bubble = root.AddComponent<BubbleNomalScript>();
			else if (type > (int)PubbleColorType.PUBBLE_CROSS_TYPE && type < (int)PubbleColorType.PUBBLE_FIRE_TYPE) bubble = root.AddComponent<BubbleDropScript>();
			else if (type >= (int)PubbleColorType.PUBBLE_HEART_TYPE) bubble = root.AddComponent<BubbleHelpScript>();
			else bubble = root.AddComponent<BubblePropScript>();
			bubble.baseBubbleType = (PubbleColorType)type;
			bubble.bubblePoolType = "bubble" + type;
			bubble.pubbleLayerMask = 1 << root.layer;
			root.AddComponent<SphereCollider>().radius = BubbleGenerate.bubble_width / 2;
			root.AddComponent<Rigidbody>();
			Part<SpriteRenderer>(root, "Sprite");
		});
	}

	/// <summary>A prop button under BottomSprite/BottomProps (PlayUIScript finds it by name).</summary>
	static BottomPropItem BottomProp(GameObject ui, string name, SHOP_PROP_TYPE type)
	{
		GameObject button = Part<UISprite>(ui, "BottomSprite/BottomProps/" + name).gameObject;
		button.AddComponent<UIButton>();
		BottomPropItem prop = button.AddComponent<BottomPropItem>();
		prop.bottomPropType = type;
		prop.numberLabel = Part<UILabel>(button, "Num");
		prop.plusImg = Part<Transform>(button, "Plus").gameObject;
		prop.markObject = Part<Transform>(button, "Mark").gameObject;
		prop.lockObject = Part<Transform>(button, "Lock").gameObject;
		prop.buttonScaleScript = button.AddComponent<UIButtonScale>();
		return prop;
	}

	/// <summary>A boss: its animator (the clip's end event FinishShootEvent is the host's to send), its sprite and the places its skills start from.</summary>
	static void Boss(GameObject root, params string[] places)
	{
		root.AddComponent<Animator>();
		root.AddComponent<Boss_Anim_Script>();
		Part<SpriteRenderer>(root, "Body");
		foreach (string place in places) Part<Transform>(root, place);
	}

	static void Border(string name, float x)
	{
		GameObject border = new GameObject(name);
		border.transform.position = new Vector3(x, 0, 0);
		border.AddComponent<BoxCollider>().size = new Vector3(1f, 20f, 1f);
	}

	static Transform Place(GameObject parent, string path, float x, float y)
	{
		Transform t = Part<Transform>(parent, path);
		t.position = new Vector3(x, y, 0);
		return t;
	}

	/// <summary>The object at path under parent (made where missing) with a T on the last one.</summary>
	static T Part<T>(GameObject parent, string path) where T : Component
	{
		Transform t = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform next = t.Cast<Transform>().FirstOrDefault(c => c.gameObject.name == name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.parent = t;
			}
			t = next;
		}
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}
}
