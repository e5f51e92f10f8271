// Plain stand-in for the Unity player loop: the scene lifecycle (Awake, OnEnable, Start, FixedUpdate
// + physics, Update, tweens and timers, OnGUI, deferred destroys and level loads), messages found by
// reflection, and exceptions in a callback caught and logged so the frame goes on, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour> ();
		internal static readonly List<Object> pendingDestroy = new List<Object> ();
		internal static bool building;
		internal static readonly List<string> exceptions = new List<string> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		internal static void Reset ()
		{
			objects.Clear ();
			behaviours.Clear ();
			pendingDestroy.Clear ();
			exceptions.Clear ();
			Time.Reset ();
			Input.Reset ();
			GUI.Reset ();
			Physics.Reset ();
			iTween.Reset ();
			Holoville.HOTween.HOTween.Reset ();
			vp_Timer.Reset ();
			Application.Reset ();
			AudioSource.oneShots.Clear ();
			PlayerPrefs.Reload ();
		}

		static MethodInfo Find (Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue (key, out m))
				return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo cand in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (cand.Name == name && cand.GetParameters ().Length <= 1) {
						m = cand;
						break;
					}
			methods [key] = m;
			return m;
		}

		internal static void Call (MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find (b.GetType (), name);
			if (m == null)
				return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				string text = inner.GetType ().Name + ": " + inner.Message + " (" + b.GetType ().Name + "." + name + ")\n" + inner.StackTrace;
				exceptions.Add (text);
				Console.Error.WriteLine ("Exception: " + text);
			}
		}

		internal static void Wake (GameObject go)
		{
			foreach (Behaviour b in behaviours.ToArray ())
				if (b.go != null && !b.destroyed && b.go.activeInHierarchy && IsUnder (b.go.transform, go.transform))
					WakeOne (b);
		}

		static bool IsUnder (Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == (object)root)
					return true;
			return false;
		}

		internal static void WakeOne (Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Call (mb, "Awake", null);
			}
			if (b.enabledValue && !b.destroyed)
				Call (mb, "OnEnable", null);
		}

		static bool Live (Behaviour b) { return !b.destroyed && b.enabledValue && b.go.activeInHierarchy; }

		// Start, once, before a behaviour's first Update or the first input it gets.
		internal static void StartPending (IEnumerable<Behaviour> list)
		{
			foreach (Behaviour b in list)
				if (b is MonoBehaviour && b.awoken && !b.started && Live (b)) {
					b.started = true;
					Call ((MonoBehaviour)b, "Start", null);
				}
		}

		// One frame of a fixed 0.02 s, scaled by Time.timeScale.
		internal static void Step ()
		{
			// FixedUpdate runs exactly once per frame whenever time moves, unlike Unity, where it
			// may run zero or several times in one frame.
			Time.Advance ();
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (Behaviour b in behaviours.ToArray ())
				if (b is MonoBehaviour && b.awoken && Live (b))
					live.Add ((MonoBehaviour)b);
			StartPending (live);
			if (Time.deltaTime > 0) {
				foreach (MonoBehaviour b in live)
					if (Live (b))
						Call (b, "FixedUpdate", null);
				Physics.Step (Time.deltaTime);
			}
			foreach (MonoBehaviour b in live)
				if (Live (b) && b.started)
					Call (b, "Update", null);
			iTween.Tick ();
			Holoville.HOTween.HOTween.Tick ();
			vp_Timer.Tick ();
			GUI.BeginPass ();
			// OnGUI is called once per frame here, while Unity calls it at least twice per frame,
			// once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour b in live)
				if (Live (b) && b.started)
					Call (b, "OnGUI", null);
			GUI.EndPass ();
			FlushDestroys ();
			Input.EndFrame ();
			Application.DoPendingLoad ();
		}

		internal static void FlushDestroys ()
		{
			while (pendingDestroy.Count > 0) {
				Object o = pendingDestroy [0];
				pendingDestroy.RemoveAt (0);
				DestroyNow (o);
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent here, unlike Unity, which sends both to a
		/// behaviour that is destroyed.
		/// </summary>
		internal static void DestroyNow (Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				c.destroyed = true;
				c.go.components.Remove (c);
				if (c is Behaviour)
					behaviours.Remove ((Behaviour)c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray ())
				DestroyNow (child.gameObject);
			go.transform.SetParent (null);
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				if (c is Behaviour)
					behaviours.Remove ((Behaviour)c);
			}
			objects.Remove (go);
		}
	}
}
