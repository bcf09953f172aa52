// The player's input, typed: one command a line, each followed by one frame (README lists them). An
// object is named as GameObject.Find takes it; the words after it are the command's values.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	/// <summary>Runs the commands read until the end of input, "quit" or the game's own quit; lines starting with # are comments.</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			output.WriteLine("> " + line.Trim());
			try
			{
				Do(words, output);
			}
			catch (Exception e)
			{
				output.WriteLine(words[0] + ": " + e.Message);
			}
			Player.RunFrame();
			Input.mouseButtonUp = false;
			if (Player.QuitRequested) break;		//the game quit (Application.Quit)
		}
	}

	static void Do(string[] words, TextWriter output)
	{
		switch (words[0])
		{
			case "send":
				GameObject receiver = Active(Name(words, 1), output);
				if (receiver == null) break;
				string message = words[words.Length - 1];
				bool takesObject = receiver.GetComponents<MonoBehaviour>().SelectMany(m => m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					.Any(m => m.Name == message && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject));
				receiver.SendMessage(message, takesObject ? receiver : null);		//a method that takes other than the object gets none
				break;
			case "set":
				GameObject widget = Active(Name(words, 1), output);
				if (widget == null) break;
				string value = words[words.Length - 1];
				UISlider slider = widget.GetComponent<UISlider>();
				if (slider == null) widget.GetComponent<UILabel>().text = value;
				else
				{
					slider.value = Number(value);
					if (slider.onChange != null) slider.onChange();
				}
				break;
			case "drag":
				GameObject scroll = Active(Name(words, 2), output);
				if (scroll == null) break;
				UIScrollView view = scroll.GetComponent<UIScrollView>();
				if (view.onDragStarted != null) view.onDragStarted();
				view.MoveRelative(new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1]), 0));
				if (view.onStoppedMoving != null) view.onStoppedMoving();
				break;
			case "touch":
				Vector3 point = new Vector3(Number(words[1]), Number(words[2]), 0);
				if (GameObject.Find("UI Root/TouchLayer") != null) new PlayScene().Tap(point);
				else
				{
					var cameras = new Camera[1];
					Camera.GetAllCameras(cameras);
					Input.mousePosition = (Camera.main ?? cameras[0]).WorldToScreenPoint(point);
				}
				Input.mouseButtonUp = true;		//for the frame after it
				break;
			case "wait":
				Player.RunSeconds(Number(words[1]));
				break;
			case "show":
				Show(output);
				break;
			default:
				output.WriteLine("no command " + words[0]);
				break;
		}
	}

	/// <summary>The object's name: the words between the command and its last values (a name may hold spaces).</summary>
	static string Name(string[] words, int values) { return string.Join(" ", words.Skip(1).Take(words.Length - 1 - values)); }

	/// <summary>The active object of that name or path; said in one line when it is not there.</summary>
	static GameObject Active(string name, TextWriter output)
	{
		GameObject found = GameObject.Find(name);
		if (found == null) output.WriteLine("no active object " + name);
		return found;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>What the player would read: the scene, every active label, the board in play and the player's state.</summary>
	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject go in Player.SceneObjects().Where(o => Shown(o.transform)))
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) output.WriteLine(Path(go.transform) + ": " + label.text);
		}
		if (Application.loadedLevelName == "PlayScene" && BubbleGenerate.Instance != null)
		{
			GameObject left = GameObject.Find("SurpStepLabel");		//the steps or time left, hidden in limit mode
			output.WriteLine("score: " + PlayUIScript.Instance.GetPlayerScore() + (left == null ? "" : ", left: " + left.GetComponent<UILabel>().text));
			foreach (var kind in PlayScene.Bubbles.GroupBy(b => b.baseBubbleType))
			{
				output.WriteLine(kind.Key + " x" + kind.Count() + ": " + string.Join(" ", kind.Select(b => string.Format(CultureInfo.InvariantCulture, "({0:0.00},{1:0.00})", b.transform.position.x, b.transform.position.y))));
			}
			Transform next = GameObject.Find("PositionParent/SecondPosition").transform;
			BubbleBaseScript second = next.parent.GetComponentsInChildren<BubbleBaseScript>().FirstOrDefault(b => Vector3.Distance(b.transform.position, next.position) < 0.01f);
			output.WriteLine("in hand: " + StrikeManager.Instance.GetCurrentBubbleType() + ", next: " + (second == null ? "none" : second.baseBubbleType.ToString()));
		}
		ShowPlayer(output);
	}

	/// <summary>The player's state: power, money, the levels open with their stars, the props held.</summary>
	public static void ShowPlayer(TextWriter output)
	{
		UserInstanse user = UserInstanse.GetInstance();
		output.WriteLine("power: " + user.GetPlayerPower() + ", money: " + user.GetPlayerMoney());
		output.WriteLine("levels open (stars): " + string.Join(" ", user.LevelData.Where(l => l.Value.open == 1).OrderBy(l => l.Key).Select(l => (l.Key + 1) + ":" + l.Value.star)));
		var props = Enumerable.Range(1, 9).Append((int)SHOP_PROP_TYPE.SHOP_CRUSH_TYPE).Select(t => (SHOP_PROP_TYPE)t).Where(t => user.GetKindPropNum(t) > 0);
		output.WriteLine("props: " + string.Join(", ", props.Select(t => t + " x" + user.GetKindPropNum(t))));
	}

	static bool Shown(Transform t) { return t == null || t.gameObject.activeSelf && Shown(t.parent); }

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
