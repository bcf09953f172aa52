// The dialog prefabs that the tests' jobs open, put at their Resources paths (the art and layout are
// not here): each holds its script and the widgets that the script is handed.
using UnityEngine;

public static class Dialogs
{
	/// <summary>The word tip and the goods tip (DialogManager.PopTipWordDlg, Manager.SetTipTitles).</summary>
	public static void Tips()
	{
		Player.Prefab("Animal_FunctionDialogue/new_tankuang/keepResourece/WordTipDlg", root =>
		{
			WordTipDlg tip = root.AddComponent<WordTipDlg>();
			tip.titleLabel = Child<UILabel>(root, "title");
			tip.uiTexture = Child<UITexture>(root, "back");
		});
		Player.Prefab("Prefabs/Tip/GoodsTipPrefab", root =>
		{
			GoodsTipScript tip = root.AddComponent<GoodsTipScript>();
			tip.labelTip = Child<UILabel>(root, "num");
			tip.propSprite = Child<UISprite>(root, "icon");
		});
	}

	public static void Setting()
	{
		Player.Prefab("Animal_FunctionDialogue/new_shezhi/keepResourece/SettingDialog", root =>
		{
			SettingScript setting = root.AddComponent<SettingScript>();
			setting.musicSlider = Child<UISlider>(root, "music");
			setting.audioSlider = Child<UISlider>(root, "audio");
		});
	}

	public static void GiftExchange()
	{
		Player.Prefab("Animal_FunctionDialogue/new_libao/keepResourece/duihuan", root =>
			root.AddComponent<GiftExchange>().codeInput = Child<UILabel>(root, "input"));
	}

	public static void Win()
	{
		Player.Prefab("Animal_FunctionDialogue/WinDlg/WinDlg", root =>
		{
			WinPanel win = root.AddComponent<WinPanel>();
			win.scoreLabel = Child<UILabel>(root, "score");
			win.thrGrayStars = new[] { Child(root, "star1"), Child(root, "star2"), Child(root, "star3") };
			win.firstItemPosition = win.firstItemPositionShared = Child(root, "first").transform;
			win.secondItemPosition = win.secondItemPositionShared = Child(root, "second").transform;
			win.shareBubble = Child(root, "shareBubble");
			win.heartSprite = Child<UISprite>(root, "heart");
			win.heartLabel = Child<UILabel>(root, "heartNum");
			win.goodSprite = Child<UISprite>(root, "good");
			win.goodLabel = Child<UILabel>(root, "goodNum");
		});
	}

	static T Child<T>(GameObject parent, string name) where T : Component { return Child(parent, name).AddComponent<T>(); }

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
