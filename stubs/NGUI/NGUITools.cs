// Stands in for NGUI's NGUITools: helpers over game objects.
using UnityEngine;

static public class NGUITools
{
	static public bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// Puts the object and every object under it on the layer.
	/// </summary>
	static public void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;

		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			SetLayer(t.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// The component T on the object or the nearest of its parents.
	/// </summary>
	static public T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;

		Transform t = go.transform;
		while (t != null)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
			t = t.parent;
		}
		return null;
	}
}
