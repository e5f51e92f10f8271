// Plain stand-in for the HOTween plug-in: To() tweens a Vector3 or float field or property of the
// target over a duration of game time (linear).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public class Tweener
	{
		internal object target;
		internal MemberInfo member;
		internal object from, to;
		internal float start, duration;
	}
}

namespace Holoville.HOTween
{
	using Holoville.HOTween.Core;

	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener> ();

		/// <summary>
		/// The three options are ignored in this stub.
		/// </summary>
		public static void Init (bool a, bool b, bool c) { }

		public static Tweener To (object target, float duration, string property, object value)
		{
			MemberInfo m = (MemberInfo)target.GetType ().GetProperty (property) ?? target.GetType ().GetField (property);
			var t = new Tweener { target = target, member = m, to = value, start = Time.time, duration = duration };
			t.from = Get (t);
			tweens.Add (t);
			return t;
		}

		static object Get (Tweener t) { return t.member is PropertyInfo ? ((PropertyInfo)t.member).GetValue (t.target) : ((FieldInfo)t.member).GetValue (t.target); }

		static void Set (Tweener t, object v)
		{
			if (t.member is PropertyInfo)
				((PropertyInfo)t.member).SetValue (t.target, v);
			else
				((FieldInfo)t.member).SetValue (t.target, v);
		}

		internal static void Reset () { tweens.Clear (); }

		internal static void Tick ()
		{
			foreach (Tweener t in tweens.ToArray ()) {
				if (t.target is Object && !(Object)t.target) {
					tweens.Remove (t);
					continue;
				}
				float k = t.duration > 0 ? Mathf.Clamp01 ((Time.time - t.start) / t.duration) : 1;
				// Only Vector3 and float values move here, and any other type is left unchanged,
				// although the real HOTween also tweens types such as colors.
				if (t.to is Vector3)
					Set (t, Vector3.Lerp ((Vector3)t.from, (Vector3)t.to, k));
				else if (t.to is float)
					Set (t, Mathf.Lerp ((float)t.from, (float)t.to, k));
				if (k >= 1)
					tweens.Remove (t);
			}
		}
	}
}
