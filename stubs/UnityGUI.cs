// Plain stand-in for Unity's immediate-mode GUI: nothing is drawn. Labels and boxes record their
// text in the frame's screen list; a button records its text and returns true in the OnGUI pass in
// which the host pressed a button of that text; a window calls its function.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle FindStyle (string style) { return new GUIStyle (); }
		public GUIStyle GetStyle (string style) { return new GUIStyle (); }
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction (int id);

		public static GUISkin skin = new GUISkin ();
		internal static List<string> texts = new List<string> (), lastTexts = new List<string> ();
		internal static string pressed;
		internal static bool pressConsumed;

		internal static void Reset () { texts.Clear (); lastTexts.Clear (); pressed = null; skin = new GUISkin (); }
		internal static void BeginPass () { texts = new List<string> (); }

		internal static void EndPass ()
		{
			lastTexts = texts;
			if (pressConsumed)
				pressed = null;
			pressConsumed = false;
		}

		internal static void Record (string text) { texts.Add (text); }

		internal static bool Press (string text)
		{
			texts.Add ("[" + text + "]");
			if (pressed != null && !pressConsumed && pressed == text) {
				pressConsumed = true;
				return true;
			}
			return false;
		}

		public static void Label (Rect r, string text, GUIStyle style) { Record (text); }
		public static bool Button (Rect r, string text) { return Press (text); }

		public static Rect Window (int id, Rect r, WindowFunction func, string title, GUIStyle style)
		{
			func (id);
			return r;
		}

		public static void DragWindow () { }
	}

	public static class GUILayout
	{
		public static void BeginVertical () { }
		public static void EndVertical () { }
		public static void BeginHorizontal () { }
		public static void EndHorizontal () { }
		public static void Space (float size) { }
		public static GUILayoutOption Width (float w) { return new GUILayoutOption (); }
		public static void Label (string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record (text); }
		public static bool Button (string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Press (text); }
		public static bool Button (Texture image, GUIStyle style, params GUILayoutOption[] options) { return GUI.Press (image ? image.name : ""); }
	}
}
