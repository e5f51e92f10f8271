// The host-facing part of the engine stand-in: it plays the part of the Unity player for the
// example host and the tests (load a scene, step frames, press the mouse, click an NGUI widget,
// press an IMGUI button, list the screen).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static IList<string> Exceptions { get { return Engine.exceptions; } }
		public static bool Quitting { get { return Application.isQuitting; } }

		// Starts afresh: every object of an earlier run is dropped, the scene is built and its first
		// frame is played (the main screen loads the global scene there).
		public static void Start (string[] sceneNames, Action<string> builder, string scene)
		{
			Engine.Reset ();
			Application.SetScenes (sceneNames, builder);
			Load (scene);
			Engine.Step ();
		}

		public static void Load (string scene) { Application.LoadNow (scene, false); }

		public static void Frame () { Engine.Step (); }

		public static void Wait (float seconds)
		{
			int frames = (int)Math.Round (seconds / Time.step);
			for (int i = 0; i < frames && !Application.isQuitting; i++)
				Engine.Step ();
		}

		static GameObject FindAny (string name)
		{
			GameObject active = GameObject.Find (name);
			if (active)
				return active;
			foreach (GameObject go in Engine.objects)
				if (go.name == name)
					return go;
			return null;
		}

		public static bool Click (string name)
		{
			GameObject go = GameObject.Find (name);
			if (!go)
				return false;
			Engine.StartPending (Engine.behaviours.ToArray ());
			go.SendMessage ("OnClick");
			Engine.Step ();
			return true;
		}

		public static bool Submit (string name, string text)
		{
			GameObject go = GameObject.Find (name);
			if (!go)
				return false;
			UILabel label = go.GetComponentInChildren<UILabel> ();
			if (label != null)
				label.text = text;
			Engine.StartPending (Engine.behaviours.ToArray ());
			go.SendMessage ("OnSubmit");
			Engine.Step ();
			return true;
		}

		// The screen point where a camera shows the object, preferring one whose ray hits it.
		public static Vector3? Where (string name)
		{
			GameObject go = GameObject.Find (name);
			if (!go)
				return null;
			var cams = new List<Camera> ();
			if (Camera.main != null)
				cams.Add (Camera.main);
			foreach (Behaviour b in Engine.behaviours)
				if (b is Camera && b.enabledValue && b.go.activeInHierarchy && !cams.Contains ((Camera)b))
					cams.Add ((Camera)b);
			Vector3? seen = null;
			foreach (Camera cam in cams) {
				Vector3 p = cam.WorldToScreenPoint (go.transform.position);
				if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
					continue;
				RaycastHit hit;
				if (Physics.Raycast (cam.ScreenPointToRay (p), out hit) && hit.transform == go.transform)
					return p;
				if (seen == null)
					seen = p;
			}
			return seen;
		}

		public static bool Touch (string name)
		{
			Vector3? p = Where (name);
			if (p == null)
				return false;
			Input.mousePosition = p.Value;
			Input.mouseDown = true;
			Engine.Step ();
			Input.mouseDown = false;
			Engine.Step ();
			return true;
		}

		public static void Swipe (float x1, float y1, float x2, float y2, float seconds)
		{
			int frames = Math.Max (1, (int)Math.Round (seconds / Time.step));
			Input.mousePosition = new Vector3 (x1, y1, 0);
			Input.mouseDown = true;
			Engine.Step ();
			for (int i = 1; i < frames; i++) {
				float k = (float)i / frames;
				Input.mousePosition = new Vector3 (x1 + (x2 - x1) * k, y1 + (y2 - y1) * k, 0);
				Engine.Step ();
			}
			Input.mousePosition = new Vector3 (x2, y2, 0);
			Input.mouseDown = false;
			Engine.Step ();
		}

		// Presses the IMGUI button of that text in the next OnGUI pass; false when none was drawn.
		public static bool Gui (string text)
		{
			GUI.pressed = text;
			Engine.Step ();
			bool hit = GUI.pressed == null;
			GUI.pressed = null;
			return hit;
		}

		public static void Key (KeyCode key)
		{
			Input.keysDown.Add (key);
			Engine.Step ();
		}

		public static void Tilt (float x) { Input.acceleration = new Vector3 (x, 0, 0); }

		static string PathOf (Transform t) { return t.parent == null ? t.name : PathOf (t.parent) + "/" + t.name; }

		// Every active label by its path, so a test can read the HUD.
		public static string Label (string path)
		{
			foreach (Behaviour b in Engine.behaviours)
				if (b is UILabel && b.enabledValue && b.go.activeInHierarchy && (PathOf (b.transform) == path || PathOf (b.transform).EndsWith ("/" + path)))
					return ((UILabel)b).text;
			return null;
		}

		public static IList<string> GuiTexts { get { return GUI.lastTexts; } }

		// On screen for some active camera, and not scaled down to nothing.
		static bool Visible (Transform t)
		{
			if (t.lossyScale.x == 0)
				return false;
			foreach (Behaviour b in Engine.behaviours)
				if (b is Camera && b.enabledValue && b.go.activeInHierarchy) {
					Vector3 p = ((Camera)b).WorldToScreenPoint (t.position);
					if (p.z >= 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height)
						return true;
				}
			return false;
		}

		public static string Show ()
		{
			var sb = new StringBuilder ();
			sb.AppendLine ("scene: " + Application.loadedLevelName);
			foreach (Behaviour b in Engine.behaviours)
				if (b is UILabel && b.enabledValue && b.go.activeInHierarchy && ((UILabel)b).text.Trim ().Length > 0 && Visible (b.transform))
					sb.AppendLine ("  " + PathOf (b.transform) + " = " + ((UILabel)b).text.Replace ("\n", " "));
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && (go.GetComponent<GUIText> () || go.GetComponent<TextMesh> ()) && Visible (go.transform))
					sb.AppendLine ("  " + PathOf (go.transform) + " = " + (go.GetComponent<GUIText> () ? go.GetComponent<GUIText> ().text : go.GetComponent<TextMesh> ().text));
			if (GUI.lastTexts.Count > 0)
				sb.AppendLine ("gui: " + string.Join (" | ", GUI.lastTexts).Replace ("\n", " "));
			var playing = new List<string> ();
			foreach (Behaviour b in Engine.behaviours)
				if (b is AudioSource && ((AudioSource)b).isPlaying)
					playing.Add (((AudioSource)b).clip ? ((AudioSource)b).clip.name : b.name);
			playing.AddRange (AudioSource.oneShots);
			AudioSource.oneShots.Clear ();
			if (playing.Count > 0)
				sb.AppendLine ("playing: " + string.Join (", ", playing));
			return sb.ToString ();
		}

		public static string Describe (string name)
		{
			GameObject go = FindAny (name);
			if (!go)
				return name + ": not found";
			string s = string.Format ("{0}: {1}, position {2}, scale {3}, up {4}, forward {5}", PathOf (go.transform), go.activeInHierarchy ? "active" : "inactive", go.transform.position, go.transform.localScale, go.transform.up, go.transform.forward);
			Renderer r = go.GetComponent<Renderer> ();
			if (r)
				s += ", materials " + string.Join (", ", Array.ConvertAll (r.materials, m => m ? m.name : "none"));
			return s;
		}
	}
}
