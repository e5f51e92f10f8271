// Plain stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Instantiate (deep clone with remapped references), deferred
// Destroy and DontDestroyOnLoad. The frame loop that calls the scripts lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		/// <summary>
		/// Returns only the name here, while Unity's Object.ToString adds the type in parentheses,
		/// as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString () { return name; }

		public static void Destroy (Object obj)
		{
			if (obj)
				Engine.pendingDestroy.Add (obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (src, null, map);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields ((Component)pair.Key, (Component)pair.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Engine.building)
				Engine.Wake (copy);
			return map [original];
		}

		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (src.name);
			go.tag = src.tag;
			go.activeSelfValue = src.activeSelf;
			Transform t = go.transform;
			t.SetParent (parent);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map [src] = go;
			map [src.transform] = t;
			foreach (Component c in src.components) {
				if (c is Transform)
					continue;
				Component nc = (Component)Activator.CreateInstance (c.GetType (), true);
				go.Attach (nc);
				map [c] = nc;
			}
			foreach (Transform child in src.transform.children)
				CloneTree (child.gameObject, t, map);
			return go;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = from.GetType (); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Only public fields of scene scripts are copied here. Unity also copies
					// private fields marked SerializeField, which this stub leaves at their
					// initial values in the clone.
					bool serialized = t.Assembly == engine || f.IsPublic;
					if (!serialized || f.IsInitOnly || f.IsDefined (typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom (f.FieldType))
						continue;
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
			if (from is Behaviour)
				((Behaviour)to).enabledValue = ((Behaviour)from).enabledValue;
		}

		/// <summary>
		/// Objects are remapped and arrays are copied, but any other reference, such as a List or a
		/// plain class instance, ends up shared by the original and the clone. Unity copies
		/// serialized lists and Serializable classes by value.
		/// </summary>
		static object Remap (object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals (o, null))
				return map.ContainsKey (o) ? map [o] : o;
			Array a = v as Array;
			if (a != null) {
				Array c = (Array)a.Clone ();
				for (int i = 0; i < c.Length; i++)
					c.SetValue (Remap (c.GetValue (i), map), i);
				return c;
			}
			return v;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		Transform trans;

		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined in the
		/// project is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			trans = new Transform ();
			Attach (trans);
			Engine.objects.Add (this);
		}

		internal void Attach (Component c)
		{
			c.go = this;
			components.Add (c);
			if (c is Behaviour)
				Engine.behaviours.Add ((Behaviour)c);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		// The legacy property: read as the object's own flag, set as SetActive.
		public bool active { get { return activeSelfValue; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			if (value == activeSelfValue)
				return;
			activeSelfValue = value;
			if (value && activeInHierarchy && !Engine.building)
				Engine.Wake (this);
		}

		public void SetActiveRecursively (bool value)
		{
			foreach (Transform child in trans.children)
				child.gameObject.SetActiveRecursively (value);
			SetActive (value);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			if (!Engine.building && c is Behaviour && activeInHierarchy)
				Engine.WakeOne ((Behaviour)c);
			return c;
		}

		public T GetComponent<T> () where T : class { return GetComponent (typeof(T)) as T; }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public T GetComponentInChildren<T> () where T : class { return GetComponentInChildren (typeof(T)) as T; }

		public Component GetComponentInChildren (Type type)
		{
			Component c = GetComponent (type);
			if (c != null)
				return c;
			foreach (Transform child in trans.children) {
				c = child.gameObject.GetComponentInChildren (type);
				if (c != null)
					return c;
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }

		public void SendMessage (string method) { SendMessage (method, null); }

		public void SendMessage (string method, object arg)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Call ((MonoBehaviour)c, method, arg);
		}

		/// <summary>
		/// Matches whole names only, while Unity's GameObject.Find treats a name containing '/' as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public override string name {
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public T GetComponent<T> () where T : class { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public GUIText guiText { get { return go.guiText; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool awoken, started;

		public bool enabled {
			get { return enabledValue; }
			set {
				bool was = enabledValue;
				enabledValue = value;
				if (value && !was && this is MonoBehaviour && !Engine.building && go != null && go.activeInHierarchy)
					Engine.WakeOne (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale (parentT.lossyScale, localScl); } }

		public Vector3 position {
			get { return parentT == null ? localPos : parentT.TransformPoint (localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse (parentT.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
		}

		public Transform parent { get { return parentT; } set { SetParent (value); } }

		public void SetParent (Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentT != null)
				parentT.children.Remove (this);
			parentT = p;
			if (p != null)
				p.children.Add (this);
			position = pos;
			rotation = rot;
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.name == part && !c.destroyed) {
						found = c;
						break;
					}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }
		public void Translate (Vector3 v) { position = position + rotation * v; }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void Rotate (Vector3 euler) { localRotation = localRotation * Quaternion.Euler (euler); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
