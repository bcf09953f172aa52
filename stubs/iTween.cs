// Stand-in for iTween, the tween library: a tween waits its delay and time, then applies its end
// value and sends "oncomplete" to its target; nothing moves in between.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float remaining;
	System.Action apply;
	Hashtable args;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static void Launch(GameObject target, Hashtable args, System.Action apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.apply = apply;
		tween.remaining = Get(args, "time", 1f) + Get(args, "delay", 0f);
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args[key] == null ? otherwise : System.Convert.ToSingle(args[key]);
	}

	void Update()
	{
		remaining -= Time.deltaTime;
		if (remaining > 0) return;
		Destroy(this);
		apply();
		if (args["oncomplete"] is string message)
		{
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			if (args["oncompleteparams"] != null) target.SendMessage(message, args["oncompleteparams"]);
			else target.SendMessage(message);
		}
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, () => target.transform.position = (Vector3)args["position"]);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		// The alpha is never applied in this stub, unlike iTween, whose FadeTo leaves the target's
		// colour at that alpha when it ends.
		Launch(target, Hash("alpha", alpha, "time", time), () => { });
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), () => { });
	}

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Vector3 amount = (Vector3)args["amount"];
		Launch(target, args, () =>
		{
			Vector3 s = target.transform.localScale;
			target.transform.localScale = new Vector3(s.x * amount.x, s.y * amount.y, s.z * amount.z);
		});
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}
}
