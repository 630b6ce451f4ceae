// Stand-in of the Unity engine (not rebuilt here): GameObject and Transform (hierarchy, activity, components,
// messages). Positions are plain data: world position = parent's world position + local position.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene;
		internal bool keepOnLoad;
		internal int autoDepth;
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool register)
		{
			objName = name ?? "";
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (register) Engine.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// This stub only compares strings; Unity logs an error when the tag is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && ((object)tr.parentTr == null || tr.parentTr.go.activeInHierarchy); }
		}
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Engine.ActivityChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, autoDepth, true); }

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in components) if (c is T t) l.Add(t); return l.ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			CollectChildren(this, includeInactive, l);
			return l.ToArray();
		}
		static void CollectChildren<T>(GameObject g, bool includeInactive, List<T> l)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (c is T t) l.Add(t);
			foreach (Transform ch in g.tr.children.ToArray()) CollectChildren(ch.go, includeInactive, l);
		}
		/// <summary>
		/// This stub does not check activity, so inactive parents can match, whereas Unity's
		/// GetComponentInParent without arguments looks only at active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; (object)t != null; t = t.parentTr)
			{
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var l = new List<T>();
			for (Transform t = tr; (object)t != null; t = t.parentTr)
				if (includeInactive || t.go.activeInHierarchy) l.AddRange(t.go.GetComponents<T>());
			return l.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects of the loaded scenes by name; "a/b" walks children from an object named "a" ("/a/b": a root).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rootOnly = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || g.objName != parts[0] || !g.activeInHierarchy) continue;
				if (rootOnly && (object)g.tr.parentTr != null) continue;
				if (parts.Length == 1) return g;
				Transform t = g.tr.Find(parts[1]);
				if ((object)t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}

	public enum Space { World, Self }

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			// This stub ignores the parent's rotation and scale, whereas Unity applies both to the
			// local position.
			get { return (object)parentTr == null ? localPosition : parentTr.position + localPosition; }
			set { localPosition = (object)parentTr == null ? value : value - parentTr.position; }
		}
		public Quaternion rotation
		{
			get { return (object)parentTr == null ? localRotation : parentTr.rotation * localRotation; }
			set { localRotation = (object)parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
		}

		public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while ((object)t.parentTr != null) t = t.parentTr; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTr)) return;
			Vector3 world = position;
			bool was = go.activeInHierarchy;
			if ((object)parentTr != null) Engine.RemoveRef(parentTr.children, this);
			parentTr = p;
			if ((object)p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			if (go.inScene && was != go.activeInHierarchy) Engine.ActivityChanged(go, !was);
		}

		// Child by name, or a path "a/b" of children.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform ch in t.children) if (ch.go.name == part) { found = ch; break; }
				if ((object)found == null) return null;
				t = found;
			}
			return t;
		}

		/// <summary>
		/// This stub adds the offset straight to localPosition, whereas Unity's Translate(Vector3)
		/// moves along the object's own rotated axes.
		/// </summary>
		public void Translate(Vector3 v) { localPosition += v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }
	}
}
