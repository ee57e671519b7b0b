// Stands in for the Unity engine: renderers, cameras, lights and particles; they only keep their values.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_materials = new Material[] { new Material() };

		public Material material
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new Material[] { value }; }
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		public Material[] materials
		{
			get { return m_materials; }
			set { m_materials = value; }
		}

		public Material[] sharedMaterials
		{
			get { return m_materials; }
			set { m_materials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool orthographic;
		public int cullingMask = -1;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = (Camera)go.GetComponent(typeof(Camera));
						if (c != null && c.enabled)
							return c;
					}
				}
				return null;
			}
		}
	}

	public class Light : Behaviour
	{
	}

	public class LightmapData
	{
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}

	public static class RenderSettings
	{
	}

	public class ParticleSystem : Component
	{
	}
}
