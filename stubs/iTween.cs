// Plain stand-in for the iTween plug-in: MoveTo (to a position or along a path), ScaleTo, ScaleFrom
// and ScaleBy run on game time after their delay (linear easing) and at their end send oncomplete
// to oncompletetarget (default: the tweened object). A new tween of the same kind on an object
// replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear }

	class Tween
	{
		public GameObject go;
		public bool scale;
		public Vector3[] points;
		public Hashtable args;
		public float start, time;
		public bool begun;
	}

	static readonly List<Tween> tweens = new List<Tween> ();

	public static Hashtable Hash (params object[] args)
	{
		var h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h [((string)args [i]).ToLowerInvariant ()] = args [i + 1];
		return h;
	}

	static float Num (Hashtable h, string key, float def) { return h.ContainsKey (key) ? Convert.ToSingle (h [key]) : def; }

	static void Add (GameObject go, bool scale, Hashtable args)
	{
		if (!go)
			return;
		// Only time and delay set the timing here, and a speed argument, which the plug-in uses in
		// place of time, is ignored.
		tweens.Add (new Tween { go = go, scale = scale, args = args, start = Time.time + Num (args, "delay", 0), time = Num (args, "time", 1) });
	}

	public static void MoveTo (GameObject go, Vector3 position, float time) { MoveTo (go, Hash ("position", position, "time", time)); }
	public static void MoveTo (GameObject go, Hashtable args) { Add (go, false, args); }
	public static void ScaleTo (GameObject go, Hashtable args) { Add (go, true, args); }
	public static void ScaleBy (GameObject go, Hashtable args) { args ["by"] = true; Add (go, true, args); }
	public static void ScaleFrom (GameObject go, Hashtable args) { args ["from"] = go.transform.localScale; Add (go, true, args); }

	static Vector3 Axes (Hashtable a, Vector3 baseValue)
	{
		if (a.ContainsKey ("scale"))
			return (Vector3)a ["scale"];
		if (a.ContainsKey ("amount"))
			return (Vector3)a ["amount"];
		return new Vector3 (Num (a, "x", baseValue.x), Num (a, "y", baseValue.y), Num (a, "z", baseValue.z));
	}

	static void Begin (Tween t)
	{
		t.begun = true;
		tweens.RemoveAll (o => o != t && o.begun && o.go == t.go && o.scale == t.scale);
		Hashtable a = t.args;
		Vector3 now = t.scale ? t.go.transform.localScale : t.go.transform.position;
		if (!t.scale) {
			Vector3[] path = a.ContainsKey ("path") ? (Vector3[])a ["path"] : null;
			var pts = new List<Vector3> { now };
			if (path != null)
				pts.AddRange (path);
			else
				pts.Add ((Vector3)a ["position"]);
			t.points = pts.ToArray ();
		} else if (a.ContainsKey ("from")) {
			Vector3 target = (Vector3)a ["from"];
			t.points = new Vector3[] { Axes (a, target), target };
		} else if (a.ContainsKey ("by")) {
			t.points = new Vector3[] { now, Vector3.Scale (now, Axes (a, Vector3.one)) };
		} else {
			t.points = new Vector3[] { now, Axes (a, now) };
		}
	}

	/// <summary>
	/// A path is followed along straight segments between its points, while the plug-in's path
	/// moves along a smooth curve through them.
	/// </summary>
	static Vector3 Along (Vector3[] pts, float k)
	{
		float total = 0;
		for (int i = 1; i < pts.Length; i++)
			total += Vector3.Distance (pts [i - 1], pts [i]);
		if (total <= 0)
			return pts [pts.Length - 1];
		float d = k * total;
		for (int i = 1; i < pts.Length; i++) {
			float seg = Vector3.Distance (pts [i - 1], pts [i]);
			if (d <= seg)
				return Vector3.Lerp (pts [i - 1], pts [i], seg > 0 ? d / seg : 1);
			d -= seg;
		}
		return pts [pts.Length - 1];
	}

	internal static void Reset () { tweens.Clear (); }

	internal static void Tick ()
	{
		foreach (Tween t in tweens.ToArray ()) {
			if (!tweens.Contains (t))
				continue;
			if (!t.go) {
				tweens.Remove (t);
				continue;
			}
			if (Time.time < t.start)
				continue;
			if (!t.begun)
				Begin (t);
			float k = t.time > 0 ? Mathf.Clamp01 ((Time.time - t.start) / t.time) : 1;
			Vector3 v = Along (t.points, k);
			if (t.scale)
				t.go.transform.localScale = v;
			else
				t.go.transform.position = v;
			if (k < 1)
				continue;
			tweens.Remove (t);
			if (t.args.ContainsKey ("oncomplete")) {
				GameObject target = t.args.ContainsKey ("oncompletetarget") ? (GameObject)t.args ["oncompletetarget"] : t.go;
				if (target)
					target.SendMessage ((string)t.args ["oncomplete"], t.args ["oncompleteparams"]);
			}
		}
	}
}

// The named paths drawn in the editor: each registers itself under its name when enabled.
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3> ();
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath> ();

	void OnEnable () { paths [pathName] = this; }

	public static Vector3[] GetPath (string name)
	{
		iTweenPath p;
		return paths.TryGetValue (name, out p) ? p.nodes.ToArray () : new Vector3[0];
	}
}
