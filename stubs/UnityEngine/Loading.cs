// Stands in for the Unity engine: Resources, AssetBundle, WWW and Caching, reading the game's data/ folder.
//   data root: env GAME_DATA_DIR, else the first "data" folder found walking up from the current directory
//              (then from the program's own directory).
//   Resources.Load("a/b")  -> data/Resources/a/b.<any extension>
//   an asset bundle        -> a folder of plain files named after their assets
//   WWW urls               -> env GAME_CONTENT_URL: url prefixes, ';'-separated, each standing for the data root
//                             (default "http://content.example/gcm_live/", the game's content host, so
//                             http://content.example/gcm_live/And/ClientVersion.txt is data/And/ClientVersion.txt);
//                             a url with no scheme is a path under the data root.
// A prefab, texture, sound or material that data/ does not hold loads as a blank placeholder (see Blank.cs);
// a prefab "<name>.clips" is a blank placeholder whose Animation holds the clips the file lists (see Animation.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	internal static class DataFiles
	{
		internal static string Root
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (!string.IsNullOrEmpty(dir))
					return dir;
				return WalkUp(Directory.GetCurrentDirectory()) ?? WalkUp(AppContext.BaseDirectory) ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
			}
		}

		static string WalkUp(string from)
		{
			for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "data");
				if (Directory.Exists(p))
					return p;
			}
			return null;
		}

		// url -> a path under the data root, or null when the url is not on the content host
		internal static string MapUrl(string url)
		{
			string prefixes = Environment.GetEnvironmentVariable("GAME_CONTENT_URL");
			if (string.IsNullOrEmpty(prefixes))
				prefixes = "http://content.example/gcm_live/";
			foreach (string prefix in prefixes.Split(';'))
			{
				if (prefix.Length > 0 && url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
					return Path.Combine(Root, url.Substring(prefix.Length));
			}
			if (url.Contains("://"))
				return null;
			return Path.Combine(Root, url);
		}

		// the file in dir whose name, with or without its extension, is name (case ignored)
		internal static string FindFile(string dir, string name)
		{
			if (!Directory.Exists(dir))
				return null;
			string exact = null, stem = null;
			foreach (string f in Directory.GetFiles(dir))
			{
				string fn = Path.GetFileName(f);
				if (string.Equals(fn, name, StringComparison.OrdinalIgnoreCase))
					exact = f;
				else if (stem == null && string.Equals(Path.GetFileNameWithoutExtension(fn), name, StringComparison.OrdinalIgnoreCase))
					stem = f;
			}
			return exact ?? stem;
		}

		static readonly string[] s_image = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
		static readonly string[] s_audio = { ".wav", ".ogg", ".mp3" };

		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		// As Unity, the same asset each time it is loaded again (until it is destroyed); key names its place.
		internal static Object LoadOnce(string key, string file, string name, string path, Type type)
		{
			Object o;
			if (s_loaded.TryGetValue(key, out o) && o != null)
			{
				if (type == null || type.IsInstanceOfType(o))
					return o;
				if (o is GameObject && typeof(Component).IsAssignableFrom(type))
					return ((GameObject)o).GetComponent(type);
			}
			o = Load(file, name, path, type);
			if (o is Component)
				s_loaded[key] = ((Component)o).gameObject;
			else if (o != null)
				s_loaded[key] = o;
			return o;
		}

		// The asset a file (or its absence) stands for, as the asked type.
		static Object Load(string file, string name, string path, Type type)
		{
			if (type == null)
				type = typeof(Object);
			if (file == null)
			{
				if (type == typeof(Object))
					type = Guess(path);
				return MakeBlank(name, type);
			}
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".clips" && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
			{
				GameObject go = Animation.LoadPrefab(name, file);
				return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
			}
			if (type == typeof(Object))
			{
				if (Array.IndexOf(s_image, ext) >= 0)
					type = typeof(Texture2D);
				else if (Array.IndexOf(s_audio, ext) >= 0)
					type = typeof(AudioClip);
				else
					type = typeof(TextAsset);
			}
			if (type == typeof(TextAsset))
				return new TextAsset(name, File.ReadAllBytes(file));
			if (type == typeof(Texture2D) || type == typeof(Texture))
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.name = name;
				tex.LoadImage(File.ReadAllBytes(file));
				return tex;
			}
			return MakeBlank(name, type);
		}

		// The kind of a missing asset asked for as a plain Object, from the words of its path.
		static Type Guess(string path)
		{
			if (path.IndexOf("Material", StringComparison.OrdinalIgnoreCase) >= 0)
				return typeof(Material);
			if (path.IndexOf("Texture", StringComparison.OrdinalIgnoreCase) >= 0)
				return typeof(Texture2D);
			if (path.IndexOf("Sound", StringComparison.OrdinalIgnoreCase) >= 0)
				return typeof(AudioClip);
			return typeof(GameObject);
		}

		static Object MakeBlank(string name, Type type)
		{
			if (type == typeof(TextAsset))
				return null;
			if (type == typeof(GameObject))
				return Blank.MakePrefab(name);
			if (typeof(Component).IsAssignableFrom(type))
				return Blank.MakePrefab(name).GetComponent(type);
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
			{
				Object o = (Object)Activator.CreateInstance(type);
				o.name = name;
				return o;
			}
			return null;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(DataFiles.Root, "Resources", path);
			string name = Path.GetFileName(path);
			string file = DataFiles.FindFile(Path.GetDirectoryName(full), name);
			return DataFiles.LoadOnce("Resources/" + path, file, name, path, systemTypeInstance);
		}

		public static ResourceRequest LoadAsync(string path)
		{
			return new ResourceRequest(Load(path));
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone
		{
			get { return true; }
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		readonly Object m_asset;

		internal ResourceRequest(Object asset)
		{
			m_asset = asset;
		}

		public Object asset
		{
			get { return m_asset; }
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		readonly Object m_asset;

		internal AssetBundleRequest(Object asset)
		{
			m_asset = asset;
		}

		public Object asset
		{
			get { return m_asset; }
		}
	}

	public class AssetBundle : Object
	{
		readonly string m_strDir;
		readonly List<Object> m_loaded = new List<Object>();

		internal AssetBundle(string dir, string name)
		{
			m_strDir = dir;
			this.name = name;
		}

		public Object mainAsset
		{
			get { return null; }
		}

		public Object LoadAsset(string name)
		{
			return LoadAsset(name, typeof(Object));
		}

		public Object LoadAsset(string name, Type type)
		{
			Object o = DataFiles.LoadOnce(m_strDir + "/" + name, DataFiles.FindFile(m_strDir, name), name, this.name + "/" + name, type);
			if (o != null)
				m_loaded.Add(o);
			return o;
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return new AssetBundleRequest(LoadAsset(name, type));
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object o in m_loaded)
					o.m_bDestroyed = true;
			}
			m_loaded.Clear();
		}
	}

	// The content host is the data root, on this disk: a bundle that the data root holds is cached, at the one
	// version the host has.
	public static class Caching
	{
		public static long maximumAvailableDiskSpace = long.MaxValue;

		public static bool ready
		{
			get { return true; }
		}

		public static bool IsVersionCached(string url, int version)
		{
			string path = DataFiles.MapUrl(url);
			return path != null && (Directory.Exists(path) || Directory.Exists(Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path))));
		}

		public static bool MarkAsUsed(string url, int version)
		{
			return IsVersionCached(url, version);
		}
	}

	public class WWW : IDisposable
	{
		byte[] m_bytes;
		string m_strError;
		AssetBundle m_bundle;

		public WWW(string url)
		{
			string path = DataFiles.MapUrl(url);
			if (path == null)
				m_strError = "Couldn't resolve host name";
			else if (File.Exists(path))
				m_bytes = File.ReadAllBytes(path);
			else if (Directory.Exists(path))
				m_bundle = new AssetBundle(path, Path.GetFileName(path));
			else
				m_strError = "404 Not Found";
		}

		// A bundle url names a bundle folder (with or without the file's extension).
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW(url);
			if (www.m_bundle == null)
			{
				string path = DataFiles.MapUrl(url);
				string dir = path == null ? null : Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
				if (dir != null && Directory.Exists(dir))
				{
					www.m_bundle = new AssetBundle(dir, Path.GetFileName(dir));
					www.m_bytes = null;
					www.m_strError = null;
				}
				else if (www.m_strError == null)
					www.m_strError = "not an asset bundle: " + url;
			}
			return www;
		}

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}

		public string error
		{
			get { return m_strError; }
		}

		public byte[] bytes
		{
			get { return m_bytes ?? new byte[0]; }
		}

		public AssetBundle assetBundle
		{
			get { return m_bundle; }
		}

		public void Dispose()
		{
		}
	}
}
