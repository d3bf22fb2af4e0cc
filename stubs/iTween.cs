// Stand-in for the iTween plug-in: Hash, MoveTo, RotateBy and ScaleFrom, run by an iTween
// component on the target that moves it frame by frame (linear easing; no loop, loop, pingPong).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, loop, pingPong }

	int kind; // 0 move (world position), 1 rotate (by turns), 2 scale
	Vector3 from, to;
	float time, delay, elapsed, done;
	LoopType loop;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float F(Hashtable h, string key, float d) { return h[key] != null ? Convert.ToSingle(h[key]) : d; }

	static void Add(GameObject target, int kind, Vector3 from, Vector3 to, Hashtable h)
	{
		var t = target.AddComponent<iTween>();
		t.kind = kind; t.from = from; t.to = to;
		t.time = Math.Max(F(h, "time", 1f), 1e-4f);
		t.delay = F(h, "delay", 0f);
		// Any easetype key is ignored and motion is always linear, whereas iTween's default easing
		// is easeOutExpo.
		t.loop = h["looptype"] is LoopType l ? l : LoopType.none;
	}

	public static void MoveTo(GameObject target, Hashtable h)
	{
		Vector3 p = target.transform.position;
		Add(target, 0, p, new Vector3(F(h, "x", p.x), F(h, "y", p.y), F(h, "z", p.z)), h);
	}

	public static void RotateBy(GameObject target, Hashtable h)
	{
		Add(target, 1, Vector3.zero, new Vector3(F(h, "x", 0), F(h, "y", 0), F(h, "z", 0)) * 360f, h);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 s = target.transform.localScale;
		target.transform.localScale = scale;
		Add(target, 2, scale, s, Hash("time", time));
	}

	void Update()
	{
		if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; elapsed = -delay; delay = 0; }
		else elapsed += Time.deltaTime;
		float u = elapsed / time, p;
		if (loop == LoopType.loop) p = u % 1f;
		else if (loop == LoopType.pingPong) { p = u % 2f; if (p > 1f) p = 2f - p; }
		else p = Math.Min(u, 1f);
		if (kind == 0) transform.position = Vector3.Lerp(from, to, p);
		else if (kind == 2) transform.localScale = Vector3.Lerp(from, to, p);
		else transform.Rotate(to * (p - done));
		done = p;
		if (loop == LoopType.none && u >= 1f) Destroy(this);
	}
}
