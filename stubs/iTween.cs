// Stand-in for iTween (tween library): each tween is a component on the tweened object, advanced by Time.deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutSine, easeOutExpo, easeInOutExpo }

	static readonly List<iTween> running = new List<iTween>();
	static readonly System.Random rnd = new System.Random();
	string kind;
	Hashtable args;
	float time, delay, elapsed, fromF, toF;
	bool loop, isLocal, started, done, ints;
	EaseType ease;
	Vector3 from, to;

	public static Hashtable Hash(params object[] a) {
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < a.Length; i += 2) h[a[i]] = a[i + 1];
		return h;
	}
	public static void ScaleTo(GameObject g, Hashtable a) { Launch(g, a, "scale"); }
	public static void ScaleFrom(GameObject g, Hashtable a) { Launch(g, a, "scalefrom"); }
	public static void MoveTo(GameObject g, Hashtable a) { Launch(g, a, "moveto"); }
	public static void MoveBy(GameObject g, Hashtable a) { Launch(g, a, "moveby"); }
	public static void ValueTo(GameObject g, Hashtable a) { Launch(g, a, "value"); }
	public static void FadeTo(GameObject g, Hashtable a) { Launch(g, a, "fade"); }
	public static void ShakePosition(GameObject g, Hashtable a) { Launch(g, a, "shake"); }
	/// <summary>Number of tweens not yet finished.</summary>
	public static int Count() { running.RemoveAll(t => t == null); return running.Count; }
	/// <summary>Stops every tween where it is.</summary>
	public static void Stop() { foreach (var t in running.ToArray()) if (t != null) t.end(); running.Clear(); }

	static void Launch(GameObject g, Hashtable a, string kind) {
		var t = g.AddComponent<iTween>();
		var h = t.args = new Hashtable(a, StringComparer.OrdinalIgnoreCase);
		t.kind = kind;
		t.time = F(h, "time", 1f);
		t.delay = F(h, "delay", 0f);
		// Only "loop" repeats here; iTween's pingPong is handled as no loop.
		t.loop = "loop".Equals(h["loopType"] as string);
		t.isLocal = h["isLocal"] is bool && (bool)h["isLocal"];
		// Only these four ease names parse; iTween's other ease names make Enum.Parse throw here.
		t.ease = h["easeType"] == null ? EaseType.easeOutExpo : (EaseType)Enum.Parse(typeof(EaseType), h["easeType"].ToString(), true);
		running.Add(t);
		if (kind == "scalefrom") {
			t.to = g.transform.localScale;
			g.transform.localScale = With(t.to, h);
		}
	}

	static float F(Hashtable h, string key, float def) { return h[key] == null ? def : Convert.ToSingle(h[key]); }
	static Vector3 With(Vector3 v, Hashtable h) { return new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z)); }
	static Vector3 Lerp(Vector3 a, Vector3 b, float e) { return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e); }

	Vector3 pos {
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}
	string group { get { return kind.StartsWith("scale") ? "scale" : kind.StartsWith("move") ? "move" : null; } }

	void begin() {
		started = true;
		// A newer scale or move tween on the same object takes over from the older one.
		if (group != null)
			foreach (var t in running.ToArray())
				if (t != this && t.started && t.gameObject == gameObject && t.group == group) t.end();
		switch (kind) {
		case "scale": from = transform.localScale; to = With(from, args); break;
		case "scalefrom": from = transform.localScale; break;
		case "moveto": from = pos; to = With(from, args); break;
		case "moveby": from = pos; to = new Vector3(from.x + F(args, "x", 0), from.y + F(args, "y", 0), from.z + F(args, "z", 0)); break;
		case "shake": from = pos; to = new Vector3(F(args, "x", 0), F(args, "y", 0), F(args, "z", 0)); break;
		case "fade": fromF = alpha; toF = F(args, "alpha", 0); break;
		case "value":
			ints = args["from"] is int && args["to"] is int;
			fromF = F(args, "from", 0); toF = F(args, "to", 0); break;
		}
	}

	/// <summary>
	/// Fades here change the alpha of a UI Image or Text on the object; iTween's FadeTo changes
	/// renderer materials instead.
	/// </summary>
	float alpha {
		get { var i = GetComponent<Image>(); var t = GetComponent<Text>(); return i != null ? i.color.a : t != null ? t.color.a : 1f; }
		set {
			var i = GetComponent<Image>(); var t = GetComponent<Text>();
			if (i != null) { var c = i.color; c.a = value; i.color = c; }
			if (t != null) { var c = t.color; c.a = value; t.color = c; }
		}
	}

	void Update() {
		if (done) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) begin();
		float p = time <= 0 ? 1f : Math.Min(1f, (elapsed - delay) / time);
		apply(p, eased(p));
		if (p < 1f) return;
		if (loop) { elapsed -= time; return; }
		end();
		send("oncomplete", "oncompletetarget", args["oncompleteparams"]);
	}

	void apply(float p, float e) {
		switch (kind) {
		case "scale": case "scalefrom": transform.localScale = Lerp(from, to, e); break;
		case "moveto": case "moveby": pos = Lerp(from, to, e); break;
		case "fade": alpha = fromF + (toF - fromF) * e; break;
		case "shake":
			float k = 1f - p;
			pos = p < 1f ? new Vector3(from.x + r(to.x) * k, from.y + r(to.y) * k, from.z + r(to.z) * k) : from; break;
		case "value":
			float v = p < 1f ? fromF + (toF - fromF) * e : toF;
			send("onupdate", "onupdatetarget", ints ? (object)(int)Math.Round(v) : v); break;
		}
	}

	static float r(float amount) { return (float)(rnd.NextDouble() * 2 - 1) * amount; }

	float eased(float t) {
		switch (ease) {
		case EaseType.linear: return t;
		case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
		case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		default: return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
		}
	}

	void send(string key, string targetKey, object value) {
		var name = args[key] as string;
		if (string.IsNullOrEmpty(name)) return;
		var target = args[targetKey] as GameObject ?? gameObject;
		target.SendMessage(name, value);
	}

	void end() {
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	void OnDestroy() { running.Remove(this); }
}
