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

	// Unity's cache of downloaded bundles: empty on a first install, a bundle of a version put in by
	// WWW.LoadFromCacheOrDownload once downloaded, kept between runs in a file (env GAME_CACHE_FILE, one
	// "version<TAB>url" line a bundle, written on every change). Without the setting the player is an installed one:
	// every bundle that the data root holds is cached, at any version.
	public static class Caching
	{
		public static long maximumAvailableDiskSpace = long.MaxValue;

		static HashSet<string> s_cached;
		static string s_strLoadedPath;

		public static bool ready
		{
			get { return true; }
		}

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("GAME_CACHE_FILE"); }
		}

		// read again when the setting names another file
		static HashSet<string> Cached
		{
			get
			{
				string path = FilePath;
				if (s_cached == null || s_strLoadedPath != path)
				{
					s_cached = new HashSet<string>(File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8) : new string[0]);
					s_strLoadedPath = path;
				}
				return s_cached;
			}
		}

		public static bool IsVersionCached(string url, int version)
		{
			if (string.IsNullOrEmpty(FilePath))
				return WWW.BundleDir(url) != null;
			return Cached.Contains(version + "\t" + url);
		}

		public static bool MarkAsUsed(string url, int version)
		{
			return IsVersionCached(url, version);
		}

		internal static void Add(string url, int version)
		{
			if (string.IsNullOrEmpty(FilePath) || !Cached.Add(version + "\t" + url))
				return;
			string dir = Path.GetDirectoryName(FilePath);
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllLines(FilePath, Cached, new UTF8Encoding(false));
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
		internal static string BundleDir(string url)
		{
			string path = DataFiles.MapUrl(url);
			if (path == null)
				return null;
			if (Directory.Exists(path))
				return path;
			string dir = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
			return Directory.Exists(dir) ? dir : null;
		}

		// A bundle not in the cache downloads for DOWNLOAD_SECONDS (engine time), then goes into it.
		const float DOWNLOAD_SECONDS = 0.5f;
		float m_fDownloadStart = -1f;
		string m_strUrl;
		int m_nVersion;

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW(url);
			string dir = BundleDir(url);
			if (dir != null)
			{
				www.m_bundle = new AssetBundle(dir, Path.GetFileName(dir));
				www.m_bytes = null;
				www.m_strError = null;
				if (!Caching.IsVersionCached(url, version))
				{
					www.m_fDownloadStart = Time.realtimeSinceStartup;
					www.m_strUrl = url;
					www.m_nVersion = version;
				}
			}
			else if (www.m_strError == null)
				www.m_strError = "not an asset bundle: " + url;
			return www;
		}

		public bool isDone
		{
			get { return progress >= 1f; }
		}

		public float progress
		{
			get
			{
				if (m_fDownloadStart < 0f)
					return 1f;
				float fDone = (Time.realtimeSinceStartup - m_fDownloadStart) / DOWNLOAD_SECONDS;
				if (fDone < 1f)
					return fDone;
				m_fDownloadStart = -1f;
				Caching.Add(m_strUrl, m_nVersion);
				return 1f;
			}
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
			get { return isDone ? m_bundle : null; }
		}

		public void Dispose()
		{
		}
	}
}
