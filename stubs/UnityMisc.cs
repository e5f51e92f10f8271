// Plain stand-in for the Unity engine's services: Time, Input (mouse only, set by the host), Screen,
// old device settings, Application (scene loading through the builder the host hands in),
// PlayerPrefs (a plain text file), Debug, Camera (orthographic rays), and the plain-data components
// (renderers, materials, textures, audio, lights, texts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class Time
	{
		public const float step = 0.02f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return step; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Reset () { time = 0; deltaTime = 0; frameCount = 0; timeScale = 1; }

		internal static void Advance ()
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool mouseDown, prevMouseDown;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		/// <summary>
		/// No touches are ever reported in this stub, whereas Unity counts the fingers on the
		/// screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch (int i) { return new Touch (); }
		public static bool GetMouseButton (int b) { return b == 0 && mouseDown; }
		public static bool GetMouseButtonDown (int b) { return b == 0 && mouseDown && !prevMouseDown; }
		public static bool GetMouseButtonUp (int b) { return b == 0 && !mouseDown && prevMouseDown; }
		public static bool GetKeyDown (KeyCode k) { return keysDown.Contains (k); }

		internal static void Reset () { mouseDown = prevMouseDown = false; keysDown.Clear (); mousePosition = Vector3.zero; acceleration = Vector3.zero; }
		internal static void EndFrame () { prevMouseDown = mouseDown; keysDown.Clear (); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public enum iPhoneGeneration { Unknown, iPad1Gen, iPhone4 }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
	}

	public enum QualityLevel { Simple, Good, Beautiful }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class Application
	{
		static string[] sceneNames = new string[0];
		static Action<string> builder;
		static string pendingName;
		static bool pendingAdditive;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static bool isQuitting { get; private set; }

		// Handed in by the host: the scene names in build order and the code that builds one.
		public static void SetScenes (string[] names, Action<string> build) { sceneNames = names; builder = build; }

		internal static void Reset () { pendingName = null; isQuitting = false; loadedLevel = 0; loadedLevelName = null; }

		public static void LoadLevel (int index) { LoadLevel (sceneNames [index]); }
		public static void LoadLevel (string name) { pendingName = name; pendingAdditive = false; }
		public static void LoadLevelAdditive (string name) { pendingName = name; pendingAdditive = true; }

		/// <summary>
		/// This call only writes a log line and sets isQuitting, and frames keep running, whereas a
		/// Unity player closes.
		/// </summary>
		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			isQuitting = true;
		}

		internal static void DoPendingLoad ()
		{
			if (pendingName == null)
				return;
			string name = pendingName;
			pendingName = null;
			LoadNow (name, pendingAdditive);
		}

		internal static void LoadNow (string name, bool additive)
		{
			int index = Array.IndexOf (sceneNames, name);
			if (index < 0) {
				Debug.LogError ("Scene '" + name + "' is not in the build");
				return;
			}
			if (!additive) {
				foreach (GameObject go in Engine.objects.ToArray ())
					if (go.transform.parent == null && !go.keepOnLoad)
						Engine.DestroyNow (go);
				Engine.pendingDestroy.Clear ();
				loadedLevel = index;
				loadedLevelName = name;
			}
			int first = Engine.objects.Count;
			Engine.building = true;
			try {
				builder (name);
			} finally {
				Engine.building = false;
			}
			foreach (GameObject go in Engine.objects.GetRange (first, Engine.objects.Count - first).ToArray ())
				if (go.transform.parent == null && go.activeInHierarchy)
					Engine.Wake (go);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		// A new run reads the file again.
		internal static void Reload () { values = null; }

		public static string path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != path) {
					loadedFrom = path;
					values = new Dictionary<string, string> ();
					if (File.Exists (path))
						foreach (string line in File.ReadAllLines (path)) {
							int tab = line.IndexOf ('\t');
							if (tab > 0)
								values [Unescape (line.Substring (0, tab))] = Unescape (line.Substring (tab + 1));
						}
				}
				return values;
			}
		}

		static string Escape (string s) { return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n"); }
		static string Unescape (string s) { return s.Replace ("\\n", "\n").Replace ("\\t", "\t").Replace ("\\\\", "\\"); }

		/// <summary>
		/// Every change is written to the file at once, while Unity writes only on Save or when it
		/// quits.
		/// </summary>
		static void Set (string key, string value)
		{
			Values [key] = value;
			Save ();
		}

		public static void Save ()
		{
			var sb = new StringBuilder ();
			foreach (var kv in Values)
				sb.Append (Escape (kv.Key)).Append ('\t').Append (Escape (kv.Value)).Append ('\n');
			File.WriteAllText (path, sb.ToString ());
		}

		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static void DeleteKey (string key) { Values.Remove (key); Save (); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string def) { string v; return Values.TryGetValue (key, out v) ? v : def; }
		public static int GetInt (string key) { return GetInt (key, 0); }
		/// <summary>
		/// An int is read back by parsing the stored text, so a number stored with SetString also
		/// comes back from GetInt, unlike Unity, which keeps the two types apart.
		/// </summary>
		public static int GetInt (string key, int def) { int r; return int.TryParse (GetString (key, null), out r) ? r : def; }
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log (object message) { if (!quiet) Console.Error.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine ("Error: " + message); }
	}

	public static class Gizmos
	{
		public static void DrawRay (Vector3 from, Vector3 direction) { }
	}

	// An orthographic camera looking along its forward axis; orthographicSize is the half-height in
	// world units.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (Behaviour b in Engine.behaviours)
					if (b is Camera && b.enabledValue && b.go.activeInHierarchy && b.go.tag == "MainCamera")
						return (Camera)b;
				return null;
			}
		}

		float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		public Ray ScreenPointToRay (Vector3 pos)
		{
			Transform t = transform;
			Vector3 origin = t.position + t.right * ((pos.x - Screen.width / 2f) / PixelsPerUnit) + t.up * ((pos.y - Screen.height / 2f) / PixelsPerUnit);
			return new Ray (origin, t.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Transform t = transform;
			Vector3 d = p - t.position;
			return new Vector3 (Screen.width / 2f + Vector3.Dot (d, t.right) * PixelsPerUnit, Screen.height / 2f + Vector3.Dot (d, t.up) * PixelsPerUnit, Vector3.Dot (d, t.forward));
		}
	}

	public class Material : Object
	{
		public Material () { }
		public Material (string name) { this.name = name; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is ignored here, while Unity makes a texture of that width and height.
		/// </summary>
		public Texture2D (int width, int height) { }
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		internal static readonly List<string> oneShots = new List<string> ();
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// isPlaying stays true until Stop is called, even after a clip that does not loop would
		/// have ended in Unity.
		/// </summary>
		public void Play () { playing = true; }
		public void Stop () { playing = false; }

		public void PlayOneShot (AudioClip c)
		{
			if (c)
				oneShots.Add (c.name);
		}
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[] { null };

		/// <summary>
		/// Only the array is copied, so its entries are the shared Material objects, not the
		/// separate instances that Unity hands back.
		/// </summary>
		public Material[] materials { get { return (Material[])mats.Clone (); } set { mats = (Material[])value.Clone (); } }
		public Material sharedMaterial { get { return mats.Length > 0 ? mats [0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats [0] = value; } }
		/// <summary>
		/// The bounds are a box of lossyScale around the position, not the extent of the mesh as in
		/// Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Component
	{
		public bool enabled = true;
	}

	public class Light : Behaviour
	{
	}

	public class GUILayer : Behaviour
	{
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
