// Stand-in for the Unity player loop (UnityEngine): frames (one fixed step each), coroutines, pending
// destroys, scene loading (Application), Time and AsyncOperation. Player is the host's side of the
// engine: Host/ and the tests run frames, put prefabs at Resources paths, build the scene the game
// asks for and list the scene's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingLoad;

		/// <summary>The scenes of the build, in build order (Application.loadedLevel is the index).</summary>
		public static readonly string[] Scenes = { "StartScene", "LevelScene", "PlayScene" };

		/// <summary>Builds the objects of a scene that the game loads (the host's part of a scene file).</summary>
		public static Action<string> SceneBuilder;

		/// <summary>While true, new GameObjects are assets (prefabs): not in the scene, no messages.</summary>
		public static bool BuildingAssets;

		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static string RequestedScene { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.isAsset && !o.destroyed).ToList(); }

		/// <summary>Builds a prefab with build(root) and, when path is given, puts it at that Resources path.</summary>
		public static GameObject Prefab(string path, Action<GameObject> build)
		{
			bool was = BuildingAssets;
			BuildingAssets = true;
			try
			{
				var root = new GameObject(path == null ? "Prefab" : path.Substring(path.LastIndexOf('/') + 1));
				build(root);
				if (path != null) Resources.assets[path] = root;
				return root;
			}
			finally { BuildingAssets = was; }
		}

		public static void RunFrame()
		{
			frameCount++;
			time += Time.deltaTime;
			foreach (MonoBehaviour m in Live())
			{
				if (m.started || !IsLive(m)) continue;
				m.started = true;
				m.Send("Start");
			}
			foreach (MonoBehaviour m in Live()) if (m.started && IsLive(m)) m.Send("FixedUpdate");
			foreach (MonoBehaviour m in Live()) if (m.started && IsLive(m)) m.Send("Update");
			foreach (Coroutine c in coroutines.ToList()) if (!c.done && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour m in Live()) if (m.started && IsLive(m)) m.Send("LateUpdate");
			foreach (var pair in pendingDestroys.ToList())
			{
				if (pair.Value > time) continue;
				pendingDestroys.Remove(pair);
				pair.Key.DestroyNow();
			}
			if (pendingScene != null) LoadScene();
		}

		public static void RunSeconds(float seconds)
		{
			float end = time + seconds;
			while (time < end - 1e-4f) RunFrame();
		}

		/// <summary>Runs frames until done() holds or the game time runs out; true when it held.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			float end = time + maxSeconds;
			while (!done())
			{
				if (time >= end) return false;
				RunFrame();
			}
			return true;
		}

		/// <summary>Destroys every object and forgets prefabs, prefs and time, as a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) go.DestroyNow();
			objects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			Exceptions.Clear();
			Resources.assets.Clear();
			PlayerPrefs.Clear();
			pendingScene = RequestedScene = null;
			pendingLoad = null;
			Application.loadedLevelName = Scenes[0];
			QuitRequested = false;
			SceneBuilder = null;
			UnityPlayerActivity.Current = new UnityPlayerActivity();
			Random.Source = new System.Random(1);
			Input.mousePosition = Vector3.zero;
			Input.mouseButtonUp = false;
			Input.touches = new Touch[0];
			time = 0;
			Time.deltaTime = 0.02f;
			frameCount = 0;
		}

		static List<MonoBehaviour> Live()
		{
			return SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool IsLive(MonoBehaviour m) { return !m.destroyed && m.enabledSelf && m.gameObject.activeInHierarchy; }

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time + delay));
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			}
			methods[key] = found;
			return found;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) return c;
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		/// <summary>Exceptions thrown by the game's scripts: Unity logs them and goes on with the frame.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static object Invoke(MethodInfo method, object target, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e);
		}

		static bool Ready(Coroutine c)
		{
			if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return false;
			}
			switch (c.waitFor)
			{
				case WaitForSeconds wait: return time >= wait.seconds;
				case Coroutine other: return other.done;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				default: return frameCount >= c.resumeFrame;
			}
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			if (current is WaitForSeconds wait) current = new WaitForSeconds(time + wait.seconds);
			c.waitFor = current;
			c.resumeFrame = frameCount + 1;
		}

		internal static void RequestScene(string name, AsyncOperation op)
		{
			RequestedScene = name;
			pendingScene = name;
			pendingLoad = op;
		}

		static void LoadScene()
		{
			if (pendingLoad != null && !pendingLoad.allowSceneActivation) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in SceneObjects().Where(o => o.transform.parent == null && !o.keepOnLoad)) go.DestroyNow();
			Application.loadedLevelName = name;
			if (pendingLoad != null) pendingLoad.isDone = true;
			pendingLoad = null;
			if (SceneBuilder != null) SceneBuilder(name);
		}
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// This is a fixed value that RunFrame adds to Player.time for each frame; Unity measures
		/// the time each frame took.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool allowSceneActivation = true;
		internal bool isDone;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName = "StartScene";
		public static int targetFrameRate = -1;
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return Math.Max(0, Array.IndexOf(Player.Scenes, loadedLevelName)); } }
		/// <summary>
		/// This is the game's base directory, not Unity's data folder of the build.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>
		/// This is always the local network here; Unity reports the device's actual connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name) { Player.RequestScene(name, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Player.RequestScene(levelName, op);
			return op;
		}

		/// <summary>
		/// Only records the request for the host; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { Player.QuitRequested = true; }
	}
}
