// Stand-in of the Unity engine (not rebuilt here): the frame loop and object bookkeeping that Unity's player does,
// driven by the host and tests through `Engine`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds per frame (Time.deltaTime before timeScale).</summary>
		public static float FixedStep = 1f / 30f;
		/// <summary>Called by SceneManager.LoadScene with the scene name to build that scene's objects.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Receives every log line (already prefixed "ERROR: "/"WARNING: "); null prints to stdout.</summary>
		public static Action<string> LogHandler;
		/// <summary>Scene names in build order (OnLevelWasLoaded's index, LoadScene(int)); a scene loaded by an unknown name is appended.</summary>
		public static readonly List<string> SceneNames = new List<string>();
		/// <summary>HTTP requests of WWW not answered yet; the host lets them land before the next frame.</summary>
		public static int RequestsInFlight { get { return requestsInFlight; } }
		internal static int requestsInFlight;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static bool inFrame;
		internal static string pendingScene;
		internal static AsyncOperation pendingSceneOp;
		internal static Scene activeScene;

		internal class InvokeEntry { public MonoBehaviour owner; public string method; public float time; }

		/// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, OnGUI, end-of-frame coroutines, destruction, scene load.</summary>
		public static void Frame()
		{
			inFrame = true;
			try
			{
				// Time moves on by FixedStep each frame, whatever real time passes, and Frame
				// never sends FixedUpdate or steps physics; in Unity, deltaTime is measured and
				// FixedUpdate runs on its own clock.
				Time.Advance(FixedStep);
				for (int pass = 0; pass < 10; pass++)
				{
					bool any = false;
					foreach (MonoBehaviour mb in behaviours.ToArray())
						if (!mb.started && Live(mb) && mb.awoken)
						{
							mb.started = true;
							any = true;
							SendMagic(mb, "Start");
						}
					if (!any) break;
				}
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.started && Live(mb)) SendMagic(mb, "Update");
				StepCoroutines(false);
				foreach (InvokeEntry i in invokes.ToArray())
				{
					if (!invokes.Contains(i) || i.time > Time.time) continue;
					if (!Object.IsAlive(i.owner)) { invokes.Remove(i); continue; }
					invokes.Remove(i);
					MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
					if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
					else Call(i.owner, m, null);
				}
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.started && Live(mb)) SendMagic(mb, "LateUpdate");
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.started && Live(mb)) SendMagic(mb, "OnGUI");
				StepCoroutines(true);
				for (int guard = 0; guard < 100; guard++)
				{
					var due = pendingDestroy.FindAll(p => p.Value <= Time.time);
					if (due.Count == 0) break;
					pendingDestroy.RemoveAll(p => p.Value <= Time.time);
					foreach (var p in due) DestroyNow(p.Key);
				}
			}
			finally { inFrame = false; }
			if (pendingScene != null)
			{
				string s = pendingScene;
				AsyncOperation op = pendingSceneOp;
				pendingScene = null;
				pendingSceneOp = null;
				LoadSceneNow(s);
				if (op != null) op.done = true;
			}
		}

		/// <summary>Runs frames covering the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Ceiling(seconds / FixedStep - 1e-3));
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Destroys every object and clears the engine state (time, scene, Input, SceneBuilder, LogHandler, loaded resources). PlayerPrefs are kept.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if ((object)g.transform.parentTr == null) DestroyNow(g);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			pendingScene = null;
			pendingSceneOp = null;
			activeScene = new Scene();
			SceneBuilder = null;
			LogHandler = null;
			FixedStep = 1f / 30f;
			Time.ResetClock();
			Input.touches.Clear();
			Resources.cache.Clear();
			PlayerPrefs.Reload();
			Random.InitState(Random.DefaultSeed);
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.isEnabled && b.go.activeInHierarchy; }

		internal static void Log(string line)
		{
			if (LogHandler != null) LogHandler(line);
			else Console.WriteLine(line);
		}

		// ---- reflection of magic methods and messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + argc;
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Behaviour)
				&& t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		internal static bool SendMagic(Object target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if (m == null) return false;
			Call(target, m, args.Length == 0 ? null : args);
			return true;
		}

		internal static void Call(Object target, MethodInfo m, object[] args)
		{
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				// String arguments are parsed into the parameter's type here (enums by name,
				// numbers in the invariant culture), so a message "3" reaches an int parameter as
				// 3; Unity does no such conversion.
				if (args != null)
					for (int i = 0; i < ps.Length; i++)
						if (args[i] is string s && ps[i].ParameterType != typeof(string) && ps[i].ParameterType != typeof(object))
							args[i] = ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, s) : Convert.ChangeType(s, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
				object r = m.Invoke(target, ps.Length == 0 ? null : (args ?? new object[ps.Length]));
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, m.Name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		// SendMessage: calls the method on every script of an active object; true when one had it.
		internal static bool Message(GameObject g, string methodName, object value)
		{
			if (!g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), methodName, value == null ? 0 : 1) ?? FindMethod(c.GetType(), methodName, value == null ? 1 : 0);
				if (m == null) continue;
				any = true;
				Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			return any;
		}

		internal static List<GameObject> Subtree(GameObject g)
		{
			var l = new List<GameObject>();
			void Walk(GameObject x) { l.Add(x); foreach (Transform ch in x.transform.children.ToArray()) Walk(ch.go); }
			Walk(g);
			return l;
		}

		// ---- objects ----

		internal static void Register(GameObject g)
		{
			g.inScene = true;
			objects.Add(g);
			foreach (Component c in g.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
		}

		internal static List<Object> FindLive(Type type)
		{
			var l = new List<Object>();
			foreach (GameObject g in objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.components) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
			}
			return l;
		}

		internal static Component AddComponent(GameObject g, Type type, int depth, bool fill)
		{
			if (type == typeof(Transform)) return g.transform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && g.GetComponent(t) == null) AddComponent(g, t, depth, fill);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.components.Add(c);
			if (g.inScene && c is MonoBehaviour mb) behaviours.Add(mb);
			if (fill) AutoFill(c, depth);
			if (g.inScene && g.activeInHierarchy && c is Behaviour b)
			{
				b.awoken = true;
				SendMagic(b, "Awake");
				if (b.isEnabled && !b.destroyed && g.activeInHierarchy) SendMagic(b, "OnEnable");
			}
			return c;
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static IEnumerable<FieldInfo> ScriptFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					yield return f;
		}

		// What a scene would wire: null serialized fields of engine/NGUI component or GameObject type get a blank child
		// (named after the field) carrying it; arrays and lists start empty, strings and [Serializable] classes as the
		// serializer makes them. Bounded to two levels of children.
		internal static void AutoFill(Component c, int depth)
		{
			// Unity's AddComponent leaves fields of GameObject or component type null; the blank
			// children made here exist only in this stub.
			foreach (FieldInfo f in ScriptFields(c.GetType()))
			{
				if (!Serialized(f) || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsClass && ft != typeof(object) && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
					&& ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, NewSerialized(ft));
				else if (depth >= 2) continue;
				else if (ft == typeof(GameObject)) f.SetValue(c, NewChild(c.go, f.Name, depth + 1));
				else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(Component).Assembly && !ft.IsAbstract
					&& ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour))
				{
					GameObject ch = NewChild(c.go, f.Name, depth + 1);
					f.SetValue(c, AddComponent(ch, ft, depth + 1, true));
				}
			}
		}

		// A [Serializable] class as the serializer makes it: its null string fields are "".
		static object NewSerialized(Type t)
		{
			object o = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(string) && !f.IsInitOnly && f.GetValue(o) == null) f.SetValue(o, "");
			return o;
		}

		static GameObject NewChild(GameObject parent, string name, int depth)
		{
			var ch = new GameObject(name, parent.inScene);
			ch.autoDepth = depth;
			ch.transform.SetParent(parent.transform, false);
			return ch;
		}

		internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void ActivityChanged(GameObject root, bool nowActive)
		{
			if (!root.inScene) return;
			void Visit(GameObject g)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is Behaviour b) || b.destroyed || g.activeInHierarchy != nowActive) continue;
					if (nowActive)
					{
						if (!b.awoken) { b.awoken = true; SendMagic(b, "Awake"); }
						if (b.isEnabled && !b.destroyed && g.activeInHierarchy) SendMagic(b, "OnEnable");
					}
					else
					{
						if (b.awoken && b.isEnabled) SendMagic(b, "OnDisable");
						coroutines.RemoveAll(co => { if (co.owner == (object)b) { co.done = true; return true; } return false; });
					}
				}
				foreach (Transform ch in g.transform.children.ToArray())
					if (ch.go.activeSelf && !ch.go.destroyed) Visit(ch.go);
			}
			Visit(root);
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.IsAlive(o)) return;
			if (o is GameObject g)
			{
				List<GameObject> all = Subtree(g);
				if (g.inScene)
				{
					foreach (GameObject x in all)
						foreach (Component c in x.components.ToArray())
							if (c is Behaviour b && b.awoken && b.isEnabled && !b.destroyed && x.activeInHierarchy) SendMagic(b, "OnDisable");
					foreach (GameObject x in all)
						foreach (Component c in x.components.ToArray())
							if (c is Behaviour b && b.awoken && !b.destroyed) SendMagic(b, "OnDestroy");
				}
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					foreach (Component c in x.components) { c.destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
					RemoveRef(objects, x);
				}
				Transform p = g.transform.parentTr;
				if ((object)p != null) RemoveRef(p.children, g.transform);
			}
			else if (o is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
				if (c is Behaviour b && (object)c.go != null && c.go.inScene && b.awoken)
				{
					if (b.isEnabled && c.go.activeInHierarchy) SendMagic(b, "OnDisable");
					SendMagic(b, "OnDestroy");
				}
				c.destroyed = true;
				if ((object)c.go != null) RemoveRef(c.go.components, c);
				if (c is MonoBehaviour mb) Forget(mb);
			}
			else o.destroyed = true;
		}

		// Destroyed objects compare equal to each other (as in Unity), so lists drop them by reference.
		internal static void RemoveRef<T>(List<T> list, T item) where T : class { list.RemoveAll(x => ReferenceEquals(x, item)); }

		static void Forget(MonoBehaviour mb)
		{
			RemoveRef(behaviours, mb);
			coroutines.RemoveAll(co => { if (co.owner == (object)mb) { co.done = true; return true; } return false; });
			invokes.RemoveAll(i => i.owner == (object)mb);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if ((object)src == null)
			{
				Object copy = original.ShallowCopy();
				copy.objName = original.objName + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject CopyTree(GameObject s, Transform parentCopy)
			{
				var d = new GameObject(s.objName, false);
				d.activeSelfFlag = s.activeSelfFlag;
				d.tag = s.tag;
				d.layer = s.layer;
				d.keepOnLoad = false;
				map[s] = d;
				map[s.transform] = d.transform;
				d.transform.localPosition = s.transform.localPosition;
				d.transform.localRotation = s.transform.localRotation;
				d.transform.localScale = s.transform.localScale;
				if ((object)parentCopy != null) { d.transform.parentTr = parentCopy; parentCopy.children.Add(d.transform); }
				foreach (Component c in s.components)
				{
					if (c is Transform || c.destroyed) continue;
					var cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.go = d;
					if (c is Behaviour b) ((Behaviour)cc).isEnabled = b.isEnabled;
					d.components.Add(cc);
					map[c] = cc;
					pairs.Add(new KeyValuePair<Component, Component>(c, cc));
				}
				foreach (Transform ch in s.transform.children) if (!ch.go.destroyed) CopyTree(ch.go, d.transform);
				return d;
			}
			GameObject root = CopyTree(src, null);
			root.objName = src.objName + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			if ((object)parent != null) { root.transform.parentTr = parent; parent.children.Add(root.transform); if (position.HasValue) root.transform.position = position.Value; }
			List<GameObject> all = Subtree(root);
			foreach (GameObject g in all) Register(g);
			if (root.activeInHierarchy) ActivityChanged(root, true);
			return (Object)map[original];
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			bool engineType = src is Component && src.GetType().Namespace == "UnityEngine";
			foreach (FieldInfo f in ScriptFields(src.GetType()))
			{
				if (!(engineType ? !f.IsStatic : Serialized(f)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
				object v = CopyValue(f.GetValue(src), map, 0, out bool ok);
				if (ok) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth, out bool ok)
		{
			ok = true;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1, out _), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1, out _));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && depth < 8)
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsStatic) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1, out _));
				return n;
			}
			ok = false;
			return null;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!Object.IsAlive(owner) || (object)owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { Finish(co); return; }
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish(co);
				return;
			}
			object y = co.routine.Current;
			co.waitFrame = Time.frameCount;
			co.waitFor = y;
			if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
			else if (y is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested, null);
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitFor;
			if (endOfFrame) return w is WaitForEndOfFrame;
			if (w is WaitForEndOfFrame) return false;
			if (w is Coroutine c) return c.done;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WaitForSeconds) return Time.frameCount > co.waitFrame && Time.time >= co.waitUntil - 1e-5f;
			return Time.frameCount > co.waitFrame;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (!Object.IsAlive(co.owner) || !co.owner.go.activeInHierarchy) { Finish(co); continue; }
				if (Ready(co, endOfFrame)) Step(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			coroutines.RemoveAll(co => { if (co.owner == (object)owner && which(co)) { co.done = true; return true; } return false; });
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time });
		}

		// ---- scenes ----

		internal static int SceneIndex(string name)
		{
			int i = SceneNames.IndexOf(name);
			// This stub accepts any name and appends it to the build order, whereas Unity refuses
			// to load a scene that is not in the build settings.
			if (i < 0) { SceneNames.Add(name); i = SceneNames.Count - 1; }
			return i;
		}

		internal static void LoadSceneNow(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && (object)g.transform.parentTr == null && !g.keepOnLoad) DestroyNow(g);
			int index = SceneIndex(name);
			activeScene = new Scene(name);
			// Scene contents come only from SceneBuilder, so with none set the new scene is empty,
			// whereas Unity loads the objects saved in the scene.
			try { SceneBuilder?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e); }
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Object.IsAlive(mb)) SendMagic(mb, "OnLevelWasLoaded", index);
		}
	}
}
