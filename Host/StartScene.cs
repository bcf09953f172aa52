// The host's part of the StartScene: a Unity scene file is not here, so this builds the objects that
// the start scripts look up or are handed, as Unity would when it loads the scene.
using UnityEngine;

public static class StartScene
{
	/// <summary>The host's start: every prefab at its Resources path, each scene built whenever the game loads it, and the StartScene.</summary>
	public static StartPanel Start()
	{
		Player.Prefab("LoadingScene/LoadPanel", root => root.AddComponent<LoadingScene>());
		Dialogs.Put();
		PlayScene.Put();
		Player.SceneBuilder = name =>
		{
			if (name == "StartScene") Build();
			else if (name == "LevelScene") LevelScene.Build();
			else if (name == "PlayScene") PlayScene.Build();
		};
		return Build();
	}

	static StartPanel Build()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		var uiRoot = new GameObject("UI Root") { tag = "UIRoot" };
		var panel = new GameObject("StartPanel");
		panel.transform.parent = uiRoot.transform;
		StartPanel start = panel.AddComponent<StartPanel>();
		start.aboutButton = new GameObject("AboutButton");
		start.aboutButton.transform.parent = panel.transform;
		start.moveGameButton = new GameObject("MoreGameButton");
		start.moveGameButton.transform.parent = panel.transform;
		start.managerObject = Player.Prefab(null, root =>
		{
			root.name = "Manager";
			root.tag = "Manager";
			root.AddComponent<AudioSource>();
			root.AddComponent<Manager>();
			root.AddComponent<RechargeInstanse>();
			SoundManager sound = root.AddComponent<SoundManager>();
			sound.allGdAudioClips = Clips(Player.Scenes.Length);
			sound.audioClips = Clips((int)AUDIO_TYPE.PERFECT_TYPE + 1);
		});
		return start;
	}

	static AudioClip[] Clips(int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip();
		return clips;
	}
}
