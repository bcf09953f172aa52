// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and the phone's activity
// behind it (UnityPlayerActivity), the side of the pay SDK the game calls. As the pay SDK answers the
// game, PayGoods answers unpaid: PayResultSuccessMethod("3") is sent to the object that holds
// RechargeInstanse and nothing is granted.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)GetType().GetProperty(fieldName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
		}

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) throw new InvalidOperationException("no Java method " + methodName);
			object[] given = method.GetParameters().Length == 0 ? null : args;
			return (ReturnType)method.Invoke(this, given);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		static AndroidJavaObject currentActivity { get { return UnityPlayerActivity.Current; } }
	}

	/// <summary>The phone's activity. A test may put its own in Current, as only a test may answer paid.</summary>
	public class UnityPlayerActivity : AndroidJavaObject
	{
		public static UnityPlayerActivity Current = new UnityPlayerActivity();

		/// <summary>Sends a message to the object holding RechargeInstanse, as the SDK's UnitySendMessage does.</summary>
		protected static void SendToGame(string methodName, string value)
		{
			GameObject receiver = Player.SceneObjects().FirstOrDefault(o => o.components.Any(c => c.GetType().Name == "RechargeInstanse"));
			if (receiver != null) receiver.SendMessage(methodName, value);
		}

		protected virtual void PayGoods(int goodsIndex)
		{
			Debug.Log("PayGoods " + goodsIndex + ": unpaid");
			SendToGame("PayResultSuccessMethod", "3");
		}

		bool GetMusicState(int unused) { return true; }

		void MoreGameAction(int unused) { Debug.Log("MoreGameAction"); }

		void BackGame(int unused) { Debug.Log("BackGame"); }

		void WxShare(int way) { SendToGame("WxShareSuccess", "1"); }

		string GetUUID()
		{
			return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
		}
	}
}
