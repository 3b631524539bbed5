// Stand-in for the iTween tweening library: a small working tween written from its callers in src/.
// Each call adds a tween to its object that moves, scales, rotates or counts a value frame by frame
// over the time given, after its delay, with the keys that src/ passes.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, easeOutBack, easeOutQuad, easeInQuad, easeOutBounce }

	string kind;
	Hashtable args;
	float time, delay, elapsed;
	bool is_local, ping_pong, begun, forward = true;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void MoveAdd(GameObject target, Hashtable args) => Launch(target, "moveadd", args);
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
	public static void RotateAdd(GameObject target, Hashtable args) => Launch(target, "rotateadd", args);
	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);

	public static void Stop(GameObject target)
	{
		target.components.RemoveAll(c => c is iTween);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.is_local = args.ContainsKey("isLocal") && (bool)args["isLocal"];
		t.ping_pong = args.ContainsKey("loopType") && args["loopType"].ToString() == "pingPong";
		if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
	}

	Vector3 Current()
	{
		switch (kind)
		{
			case "move": case "moveadd": return is_local ? transform.localPosition : transform.position;
			case "scale": return transform.localScale;
			case "rotate": case "rotateadd": return (is_local ? transform.localRotation : transform.rotation).eulerAngles;
		}
		return Vector3.zero;
	}

	Vector3 Target(Vector3 start)
	{
		if (args.ContainsKey("position")) return (Vector3)args["position"];
		bool add = kind.EndsWith("add");
		float Value(string key, float s) => args.ContainsKey(key) ? (add ? s : 0f) + Convert.ToSingle(args[key]) : s;
		return new Vector3(Value("x", start.x), Value("y", start.y), Value("z", start.z));
	}

	void Apply(float t)
	{
		if (kind == "value")
		{
			// ValueTo here lerps only Color from and to values and sends the result to every
			// MonoBehaviour on the receiver; iTween's own ValueTo also tweens floats, vectors and
			// rects.
			Color c = Color.Lerp((Color)args["from"], (Color)args["to"], t);
			GameObject receiver = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
			foreach (MonoBehaviour b in receiver.components.OfType<MonoBehaviour>().ToList()) EngineLoop.Send(b, (string)args["onupdate"], c);
			return;
		}
		Vector3 v = Vector3.Lerp(from, to, t);
		switch (kind)
		{
			case "move": case "moveadd": if (is_local) transform.localPosition = v; else transform.position = v; break;
			case "scale": transform.localScale = v; break;
			default: if (is_local) transform.localRotation = Quaternion.Euler(v); else transform.rotation = Quaternion.Euler(v); break;
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutBack: { float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
			case EaseType.easeOutQuad: return -t * (t - 2);
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
				if (t < 2.5 / 2.75) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
			default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = Current();
			to = Target(from);
		}
		float t = time <= 0f ? 1f : Math.Min((elapsed - delay) / time, 1f);
		Apply(Ease(forward ? t : 1f - t));
		if (t < 1f) return;
		if (ping_pong) { forward = !forward; elapsed = delay; return; }
		gameObject.components.Remove(this);
	}
}
