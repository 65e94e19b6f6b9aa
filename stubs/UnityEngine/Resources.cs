// Stand-in for Unity's Resources (UnityEngine.dll): loads Resources/<path> from the output folder: a view (.json) as a prefab, a text file as a TextAsset, an .asset JSON as a ScriptableObject; art and sound are blank placeholders named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
		static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", "" };

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string p = (path ?? "").Replace('\\', '/').Trim('/');
			var key = (p.ToLowerInvariant(), type);
			Object found;
			if (s_Cache.TryGetValue(key, out found) && found) return found;
			found = LoadUncached(p, type);
			if (found != null) s_Cache[key] = found;
			return found;
		}

		static Object LoadUncached(string p, Type type)
		{
			string file;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = LoadPrefab(p);
				if (go == null) return null;
				return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			if (type == typeof(TextAsset))
				return (file = FindFile(p, TextExtensions)) == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = LastName(p) };
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return (file = FindFile(p, ".asset")) == null ? null : ViewLoader.LoadAsset(file, type, LastName(p));
			if (type == typeof(Object) || type.IsInterface)
			{
				Object o = LoadPrefab(p);
				if (o == null && (file = FindFile(p, TextExtensions)) != null) o = new TextAsset(File.ReadAllBytes(file)) { name = LastName(p) };
				return o;
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			// For any other concrete Object type, this returns a new blank instance named with the
			// whole path, whether or not a file exists there. Unity instead returns null for a
			// missing asset and names a loaded asset after its file.
			Object placeholder = (Object)Activator.CreateInstance(type, true);
			placeholder.name = p;
			return placeholder;
		}

		static GameObject LoadPrefab(string p)
		{
			Object cached;
			if (s_Cache.TryGetValue((p.ToLowerInvariant(), typeof(GameObject)), out cached) && cached) return (GameObject)cached;
			string file = FindFile(p, ".json");
			if (file == null) return null;
			GameObject go = ViewLoader.LoadPrefab(file, LastName(p));
			s_Cache[(p.ToLowerInvariant(), typeof(GameObject))] = go;
			return go;
		}

		static string LastName(string p) { return p.Substring(p.LastIndexOf('/') + 1); }

		// Resources/<p><ext>, matching each folder and file name case-insensitively when the exact one is missing
		internal static string FindFile(string p, params string[] extensions)
		{
			foreach (string ext in extensions)
			{
				string exact = Path.Combine(Root, p + ext);
				if (File.Exists(exact)) return exact;
			}
			string dir = Root;
			string[] parts = p.Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(dir)) return null;
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
				if (dir == null) return null;
			}
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir);
			foreach (string ext in extensions)
			{
				string f = files.FirstOrDefault(x => string.Equals(Path.GetFileName(x), parts[parts.Length - 1] + ext, StringComparison.OrdinalIgnoreCase));
				if (f != null) return f;
			}
			return null;
		}

		// every object, loaded assets and inactive scene objects included
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			IEnumerable<Object> assets = s_Cache.Values.Where(o => o)
				.SelectMany(o => o is GameObject g ? World.Subtree(g).SelectMany(x => new Object[] { x }.Concat(x._components)) : new[] { o });
			return World.Typed(World.FindObjects(type, true).Concat(assets.Where(type.IsInstanceOfType)).Distinct(), type);
		}

		internal static void ClearCache() { s_Cache.Clear(); }
	}
}
