// Stand-in for Unity's AssetBundle (UnityEngine.dll): a text file listing Resources paths, one a line; its assets load like Resources.Load.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		string[] m_Paths = new string[0];

		public static AssetBundle LoadFromFile(string path)
		{
			return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
		}

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			if (binary == null) return null;
			string text = Encoding.UTF8.GetString(binary).TrimStart('\uFEFF');
			return new AssetBundle
			{
				m_Paths = text.Split('\n').Select(l => l.Trim().Replace('\\', '/')).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray()
			};
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return AssetBundleCreateRequest.Done(LoadFromFile(path)); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return AssetBundleCreateRequest.Done(LoadFromMemory(binary)); }

		public bool isStreamedSceneAssetBundle { get { return false; } }

		// the listed path itself, or its last name (with or without extension), case-insensitively
		string Resolve(string name)
		{
			string n = (name ?? "").Replace('\\', '/');
			foreach (string p in m_Paths)
			{
				string last = p.Substring(p.LastIndexOf('/') + 1);
				if (string.Equals(p, n, StringComparison.OrdinalIgnoreCase) || string.Equals(last, n, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileNameWithoutExtension(last), Path.GetFileNameWithoutExtension(n), StringComparison.OrdinalIgnoreCase))
					return p;
			}
			return null;
		}

		public bool Contains(string name) { return Resolve(name) != null; }
		public string[] GetAllAssetNames() { return (string[])m_Paths.Clone(); }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			string p = Resolve(name);
			return p == null ? null : Resources.Load(p, type);
		}

		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest r = new AssetBundleRequest { m_Asset = LoadAsset(name, type) };
			r.Complete();
			return r;
		}

		public Object[] LoadAllAssets() { return LoadAllAssets(typeof(Object)); }
		public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
		public Object[] LoadAllAssets(Type type) { return m_Paths.Select(p => Resources.Load(p, type)).Where(o => o != null).ToArray(); }

		public void Unload(bool unloadAllLoadedObjects) { _destroyed = true; }
	}

	public class AssetBundleRequest : ResourceRequest
	{
		public Object[] allAssets { get { return asset == null ? new Object[0] : new[] { asset }; } }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		AssetBundle m_Bundle;
		public AssetBundle assetBundle { get { return m_Bundle; } }

		internal static AssetBundleCreateRequest Done(AssetBundle bundle)
		{
			AssetBundleCreateRequest r = new AssetBundleCreateRequest { m_Bundle = bundle };
			r.Complete();
			return r;
		}
	}
}
