// Plain stand-in for the vp_Timer plug-in: callbacks run after a delay of game time; scheduling on
// a handle that is still pending cancels its earlier event.
using System.Collections.Generic;
using UnityEngine;

public static class vp_Timer
{
	public delegate void Callback ();

	public class Handle
	{
		internal float due;
		internal Callback callback;
		public void Cancel () { pending.Remove (this); callback = null; }
	}

	static readonly List<Handle> pending = new List<Handle> ();

	public static void In (float delay, Callback callback, Handle handle)
	{
		if (handle == null)
			handle = new Handle ();
		handle.Cancel ();
		handle.due = Time.time + delay;
		handle.callback = callback;
		pending.Add (handle);
	}

	internal static void Reset () { pending.Clear (); }

	internal static void Tick ()
	{
		foreach (Handle h in pending.ToArray ())
			if (h.callback != null && h.due <= Time.time) {
				Callback c = h.callback;
				h.Cancel ();
				c ();
			}
	}
}
