// Stand-in of the Unity engine (not rebuilt here): Resources.Load reading <output>/Resources/<path>.<ext>.
// .txt -> TextAsset; .json with "type" -> that ScriptableObject filled from the other keys; .json with "prefab" ->
// a template GameObject (not in the scene until instantiated); images/sounds -> blank art; typed loads of missing
// art -> a blank object named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] artTypes = { ".png", ".jpg", ".jpeg", ".mp3", ".wav", ".ogg" };

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			if (cache.TryGetValue(key, out Object hit) && Object.IsAlive(hit)) return hit;
			Object o = LoadFile(path, systemTypeInstance);
			// Art types never come back null here: a missing image, sound, sprite, material or
			// font yields a blank object named after the path, whereas Unity's Resources.Load
			// returns null.
			if (o == null && IsArt(systemTypeInstance)) o = Blank(systemTypeInstance, path);
			if (o != null && !systemTypeInstance.IsInstanceOfType(o)) o = null;
			if (o != null) cache[key] = o;
			return o;
		}

		/// <summary>
		/// Unloads nothing and returns an operation that is already done, and the cache keeps every
		/// loaded object. Unity frees assets that are no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

		static bool IsArt(Type t)
		{
			return typeof(Texture).IsAssignableFrom(t) || t == typeof(AudioClip) || t == typeof(Sprite) || t == typeof(Material) || t == typeof(Font);
		}

		static Object Blank(Type t, string path)
		{
			Object o = t == typeof(Texture) || t == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(t, true);
			o.objName = path;
			return o;
		}

		static Object LoadFile(string path, Type want)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")).ToArray();
			string json = files.FirstOrDefault(f => f.EndsWith(".json"));
			string text = files.FirstOrDefault(f => f.EndsWith(".txt") || f.EndsWith(".csv") || f.EndsWith(".xml") || f.EndsWith(".bytes"));
			string art = files.FirstOrDefault(f => artTypes.Contains(Path.GetExtension(f).ToLowerInvariant()));
			string name = Path.GetFileName(path);
			if (want == typeof(TextAsset) && (text ?? json) != null) return new TextAsset { objName = name, content = File.ReadAllText(text ?? json) };
			if (json != null && want != typeof(TextAsset))
			{
				JObject root = JObject.Parse(File.ReadAllText(json));
				if (root["prefab"] != null) return BuildPrefab(root);
				if (root["type"] != null) return BuildAsset(root, name);
			}
			if (text != null) return new TextAsset { objName = name, content = File.ReadAllText(text) };
			if (art != null)
			{
				string ext = Path.GetExtension(art).ToLowerInvariant();
				if (ext == ".mp3" || ext == ".wav" || ext == ".ogg") return new AudioClip { objName = name };
				var tex = new Texture2D(2, 2) { objName = name };
				tex.LoadImage(File.ReadAllBytes(art));
				return tex;
			}
			if (json != null) return new TextAsset { objName = name, content = File.ReadAllText(json) };
			return null;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.FullName == name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name); }
				catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return t;
			}
			return null;
		}

		// Fields filled from JSON: public ones and non-public ones marked [SerializeField] (and public properties).
		class FieldResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> l = base.GetSerializableMembers(objectType);
				for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic))
						if (f.IsDefined(typeof(SerializeField), true) && !l.Contains(f)) l.Add(f);
				return l;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				if (member is FieldInfo) { p.Readable = true; p.Writable = true; }
				return p;
			}
		}

		internal static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		});

		static Object BuildAsset(JObject root, string name)
		{
			Type t = FindType((string)root["type"]);
			if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) { Debug.LogError("Resources: unknown asset type " + root["type"]); return null; }
			ScriptableObject so = ScriptableObject.CreateInstance(t);
			so.objName = name;
			var body = (JObject)root.DeepClone();
			body.Remove("type");
			using (JsonReader r = body.CreateReader()) serializer.Populate(r, so);
			return so;
		}

		// {"prefab": "Name", "components": [{"type": "UILabel", "fields": {...}}], "children": [{"name": ..., same}]}.
		// A string given for a field of GameObject/component type is a path from the prefab's root ("" = the root).
		static Object BuildPrefab(JObject root)
		{
			var fills = new List<KeyValuePair<Component, JObject>>();
			GameObject Build(JObject node, string name)
			{
				var g = new GameObject(name, false);
				if (node["active"] != null) g.activeSelfFlag = (bool)node["active"];
				if (node["components"] is JArray comps)
					foreach (JObject c in comps)
					{
						Type t = FindType((string)c["type"]);
						if (t == null) { Debug.LogError("Resources: unknown component type " + c["type"]); continue; }
						Component comp = Engine.AddComponent(g, t, 0, false);
						fills.Add(new KeyValuePair<Component, JObject>(comp, c["fields"] as JObject ?? new JObject()));
					}
				if (node["children"] is JArray kids)
					foreach (JObject k in kids) Build(k, (string)k["name"] ?? "GameObject").transform.SetParent(g.transform, false);
				return g;
			}
			GameObject prefab = Build(root, (string)root["prefab"]);
			foreach (var p in fills) Fill(p.Key, p.Value, prefab);
			foreach (var p in fills) Engine.AutoFill(p.Key, 0);
			return prefab;
		}

		static void Fill(Component c, JObject fields, GameObject prefab)
		{
			foreach (JProperty jp in fields.Properties())
			{
				Type type = c.GetType();
				FieldInfo f = null;
				PropertyInfo pi = null;
				for (Type t = type; t != null && f == null; t = t.BaseType)
					f = t.GetField(jp.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f == null) pi = type.GetProperty(jp.Name, BindingFlags.Instance | BindingFlags.Public);
				Type ft = f?.FieldType ?? pi?.PropertyType;
				if (ft == null || (pi != null && !pi.CanWrite)) { Debug.LogWarning("Resources: " + type.Name + " has no field " + jp.Name); continue; }
				object v = Value(jp.Value, ft, prefab);
				if (f != null) f.SetValue(c, v); else pi.SetValue(c, v);
			}
		}

		static object Value(JToken token, Type ft, GameObject prefab)
		{
			Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
			if (elem != null && typeof(Object).IsAssignableFrom(elem) && token is JArray arr)
			{
				var items = arr.Select(x => Value(x, elem, prefab)).ToList();
				if (ft.IsArray) { Array a = Array.CreateInstance(elem, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
				var l = (System.Collections.IList)Activator.CreateInstance(ft);
				foreach (object o in items) l.Add(o);
				return l;
			}
			if (token.Type == JTokenType.String && (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)))
			{
				string path = (string)token;
				Transform t = path == "" || path == "." ? prefab.transform : prefab.transform.Find(path);
				if ((object)t == null) { Debug.LogWarning("Resources: prefab " + prefab.name + " has no child " + path); return null; }
				return ft == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(ft);
			}
			if (token.Type == JTokenType.String && IsArt(ft)) return Load((string)token, ft);
			return token.ToObject(ft, serializer);
		}
	}
}
