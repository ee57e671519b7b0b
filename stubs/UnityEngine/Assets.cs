// Stands in for the Unity engine: the asset types (TextAsset, Texture, Texture2D, Material, Shader, AudioClip, AnimationClip).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_bytes = bytes;
		}

		public byte[] bytes
		{
			get { return m_bytes; }
		}
	}

	public class Texture : Object
	{
		public virtual int width
		{
			get { return 0; }
		}

		public virtual int height
		{
			get { return 0; }
		}
	}

	public class Texture2D : Texture
	{
		int m_nWidth;
		int m_nHeight;

		public Texture2D(int width, int height)
		{
			m_nWidth = width;
			m_nHeight = height;
		}

		public override int width
		{
			get { return m_nWidth; }
		}

		public override int height
		{
			get { return m_nHeight; }
		}

		Color[] m_pixels;

		Color[] Pixels
		{
			get
			{
				if (m_pixels == null || m_pixels.Length != m_nWidth * m_nHeight)
					m_pixels = new Color[m_nWidth * m_nHeight];
				return m_pixels;
			}
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] src = Pixels;
			Color[] ret = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					int sx = x + i, sy = y + j;
					if (sx >= 0 && sx < m_nWidth && sy >= 0 && sy < m_nHeight)
						ret[j * blockWidth + i] = src[sy * m_nWidth + sx];
				}
			}
			return ret;
		}

		public void SetPixels(Color[] colors)
		{
			Color[] dst = Pixels;
			Array.Copy(colors, dst, Math.Min(colors.Length, dst.Length));
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Apply uploads the pixels set so far to
		/// the GPU.
		/// </summary>
		public void Apply(bool updateMipmaps)
		{
		}

		// Reads the size from a PNG or JPEG header; the pixels are not decoded.
		public bool LoadImage(byte[] data)
		{
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				m_nWidth = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				m_nHeight = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF)
						return false;
					byte marker = data[i + 1];
					int len = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3)
					{
						m_nHeight = (data[i + 5] << 8) | data[i + 6];
						m_nWidth = (data[i + 7] << 8) | data[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader with the given name in this stub, even for names no shader
		/// has, unlike Unity, which returns null when no shader of that name is found.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> m_props = new Dictionary<string, object>();

		public Color color
		{
			get { return Get<Color>("_Color", Color.white); }
			set { m_props["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { return Get<Texture>("_MainTex", null); }
			set { m_props["_MainTex"] = value; }
		}

		public Vector2 mainTextureScale
		{
			get { return Get<Vector2>("_MainTex_ST_Scale", Vector2.one); }
			set { m_props["_MainTex_ST_Scale"] = value; }
		}

		public Vector2 mainTextureOffset
		{
			get { return Get<Vector2>("_MainTex_ST_Offset", Vector2.zero); }
			set { m_props["_MainTex_ST_Offset"] = value; }
		}

		T Get<T>(string name, T defaultValue)
		{
			object v;
			return m_props.TryGetValue(name, out v) && v is T ? (T)v : defaultValue;
		}

		// No shaders here: a material has the usual colour and texture properties, and any it was given.
		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || m_props.ContainsKey(propertyName);
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_props[propertyName] = texture;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			m_props[propertyName + "_ST_Scale"] = scale;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			m_props[propertyName + "_ST_Offset"] = offset;
		}

		public void SetFloat(string propertyName, float value)
		{
			m_props[propertyName] = value;
		}

		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// A settable field in this stub, unlike Unity, where a clip's length is read-only and
		/// comes from its keys.
		/// </summary>
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	// A call a clip makes at its time: functionName on the object's scripts, with the parameter the receiver takes.
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
	}
}
