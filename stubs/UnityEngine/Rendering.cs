// Stands in for the Unity engine: renderers, cameras, lights and particles; they only keep their values.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_materials = new Material[] { new Material() };

		public Material material
		{
			// The getter hands back the stored material itself, and materials and sharedMaterials
			// share one array, unlike Unity, where material and materials give this renderer its
			// own copies.
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new Material[] { value }; }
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
		public float depth;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		Rect PixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		float Aspect
		{
			get
			{
				Rect r = PixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		// camera space: the camera looks down its +z
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect r = PixelRect;
			float hy = orthographic ? orthographicSize : local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float hx = hy * Aspect;
			float nx = hx != 0f ? local.x / hx : 0f;
			float ny = hy != 0f ? local.y / hy : 0f;
			return new Vector3(r.x + (nx + 1f) * 0.5f * r.width, r.y + (ny + 1f) * 0.5f * r.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = PixelRect;
			float nx = r.width > 0f ? (position.x - r.x) / r.width * 2f - 1f : 0f;
			float ny = r.height > 0f ? (position.y - r.y) / r.height * 2f - 1f : 0f;
			float hy = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 local = new Vector3(nx * hy * Aspect, ny * hy, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic)
				return new Ray(near, transform.forward);
			return new Ray(near, near - transform.position);
		}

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
		public float intensity = 1f;
		public Color color = Color.white;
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
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public class ParticleSystem : Component
	{
		public float startDelay;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public float playbackSpeed = 1f;
		bool m_bPlaying;
		bool m_bPaused;

		/// <summary>
		/// Play and Pause only set flags on this system, unlike Unity, whose parameterless Play and
		/// Pause also act on child systems.
		/// </summary>
		public void Play()
		{
			m_bPlaying = true;
			m_bPaused = false;
		}

		public void Pause()
		{
			m_bPaused = true;
		}

		public void Simulate(float t, bool withChildren)
		{
			Simulate(t, withChildren, true);
		}

		// simulates to time t and pauses there
		public void Simulate(float t, bool withChildren, bool restart)
		{
			// t and restart change nothing here, unlike Unity, which advances the system by t.
			m_bPlaying = true;
			m_bPaused = true;
			if (withChildren)
			{
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
				{
					if (ps != this)
						ps.Simulate(t, false, restart);
				}
			}
		}
	}
}
