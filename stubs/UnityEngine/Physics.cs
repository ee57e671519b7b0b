// Stands in for the Unity engine: colliders, rays and planes; nothing collides here, the values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds
		{
			// A plain Collider reports a zero-size box at its object's position, whatever its
			// shape. Unity's Collider.bounds covers the collider's own volume in world space.
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// the world box around the turned, scaled box
		public override Bounds bounds
		{
			get
			{
				Vector3 e = Vector3.Scale(size * 0.5f, transform.lossyScale);
				Quaternion q = transform.rotation;
				Vector3 ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
				Vector3 ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
					Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
				return new Bounds(transform.TransformPoint(center), ext * 2f);
			}
		}
	}

	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return m_Center; }
		}

		public Vector3 extents
		{
			get { return m_Extents; }
		}

	}

	public struct LayerMask
	{
		// Unity's built-in layers; the project's own layer names (its settings are not shipped) take
		// the free user layers from 8 on, in the order they are first asked for.
		static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
		};
		static int s_nNextUserLayer = 8;

		public static int NameToLayer(string layerName)
		{
			int layer;
			// Unity gives -1 for any name missing from the project's layer settings. Here an
			// unknown name gets the next free layer, and -1 comes only once layers 8 to 31 are
			// used up.
			if (!s_layers.TryGetValue(layerName, out layer))
			{
				if (s_nNextUserLayer > 31)
					return -1;
				layer = s_nNextUserLayer++;
				s_layers.Add(layerName, layer);
			}
			return layer;
		}
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_Origin; }
		}

		public Vector3 direction
		{
			get { return m_Direction; }
		}

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;

		public Transform transform
		{
			get { return collider != null ? collider.transform : null; }
		}
	}

	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = inNormal.normalized;
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			m_Normal = Vector3.Cross(b - a, c - a).normalized;
			m_Distance = -Vector3.Dot(m_Normal, a);
		}

		public Vector3 normal
		{
			get { return m_Normal; }
		}

		public float GetDistanceToPoint(Vector3 point)
		{
			return Vector3.Dot(m_Normal, point) + m_Distance;
		}

		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal);
			float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vdot, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// Always misses and leaves the hit empty, since nothing collides here. Unity's Raycast
			// tests the ray against the scene's colliders.
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class GeometryUtility
	{
		// left, right, bottom, top, near, far; normals point inside
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			float w = Screen.width, h = Screen.height;
			Rect r = camera.rect;
			float x0 = r.x * w, y0 = r.y * h, x1 = (r.x + r.width) * w, y1 = (r.y + r.height) * h;
			float n = camera.nearClipPlane, f = camera.farClipPlane;
			Vector3 nbl = camera.ScreenToWorldPoint(new Vector3(x0, y0, n)), nbr = camera.ScreenToWorldPoint(new Vector3(x1, y0, n));
			Vector3 ntl = camera.ScreenToWorldPoint(new Vector3(x0, y1, n)), ntr = camera.ScreenToWorldPoint(new Vector3(x1, y1, n));
			Vector3 fbl = camera.ScreenToWorldPoint(new Vector3(x0, y0, f)), fbr = camera.ScreenToWorldPoint(new Vector3(x1, y0, f));
			Vector3 ftl = camera.ScreenToWorldPoint(new Vector3(x0, y1, f)), ftr = camera.ScreenToWorldPoint(new Vector3(x1, y1, f));
			return new Plane[]
			{
				new Plane(nbl, ntl, fbl),
				new Plane(nbr, fbr, ntr),
				new Plane(nbl, fbl, nbr),
				new Plane(ntl, ntr, ftl),
				new Plane(nbl, nbr, ntl),
				new Plane(fbl, ftl, fbr),
			};
		}

		// false once the box lies wholly outside one plane
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 n = p.normal, e = bounds.extents;
				float r = e.x * Mathf.Abs(n.x) + e.y * Mathf.Abs(n.y) + e.z * Mathf.Abs(n.z);
				if (p.GetDistanceToPoint(bounds.center) + r < 0f)
					return false;
			}
			return true;
		}
	}
}
