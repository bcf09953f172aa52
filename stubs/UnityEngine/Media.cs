// Stand-in for the Unity engine's cameras, input, screen, rendering, sound and animation
// (UnityEngine). Nothing is drawn or played: each keeps the values it is given, the camera maps screen
// to world by its orthographic size, and Input and Screen hold what the host sets.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				return Player.SceneObjects().Where(o => o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		float UnitsPerPixel { get { return orthographicSize * 2 / (Screen.height * rect.height); } }

		/// <summary>
		/// The camera is treated as orthographic and unrotated whatever its settings, unlike Unity,
		/// which also handles perspective cameras and the camera's rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float px = Screen.width * (rect.x + rect.width / 2), py = Screen.height * (rect.y + rect.height / 2);
			return new Vector3(c.x + (position.x - px) * UnitsPerPixel, c.y + (position.y - py) * UnitsPerPixel, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float px = Screen.width * (rect.x + rect.width / 2), py = Screen.height * (rect.y + rect.height / 2);
			return new Vector3(px + (position.x - c.x) / UnitsPerPixel, py + (position.y - c.y) / UnitsPerPixel, position.z - c.z);
		}

		public static int GetAllCameras(Camera[] cameras)
		{
			Camera[] all = Player.SceneObjects().Where(o => o.activeInHierarchy)
				.SelectMany(o => o.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
			int n = Math.Min(all.Length, cameras.Length);
			Array.Copy(all, cameras, n);
			return n;
		}
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonUp;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
	}

	public class Material
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		Material own;

		public bool enabled = true;
		public Material sharedMaterial = new Material();
		public Material material { get { return own ?? (own = new Material { renderQueue = sharedMaterial.renderQueue }); } set { own = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		byte[] data = new byte[0];

		public Texture2D(int w, int h)
		{
			width = w;
			height = h;
		}

		public bool LoadImage(byte[] data)
		{
			this.data = data;
			return true;
		}

		public byte[] EncodeToJPG() { return data; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play() { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class Animator : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();

		public float speed = 1f;

		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }

		public void SetInteger(string name, int value) { parameters[name] = value; }

		public void SetBool(string name, bool value) { parameters[name] = value; }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Always reports stopped, unlike Unity, which reports whether the system is still playing.
		/// </summary>
		public bool isStopped { get { return true; } }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public FontStyle fontStyle;
		public int fontSize;
		public TextAnchor alignment;
	}

	public static class GUI
	{
		/// <summary>
		/// Always false, unlike Unity, which returns true in the frame the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }

		public static void Label(Rect position, string text) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
