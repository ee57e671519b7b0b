// Stands in for the Unity engine: the asset types (TextAsset, Texture, Texture2D, Material, Shader, AudioClip, AnimationClip).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset()
		{
			m_bytes = new byte[0];
		}

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_bytes = bytes;
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_bytes); }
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

		public Texture2D()
		{
		}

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
		public Color color = Color.white;
		public Texture mainTexture;

		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}
}
