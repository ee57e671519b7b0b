// Stands in for NGUI's UITexture: a widget showing a whole texture through its material.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;
	Material mMaterial;
	Rect mRect = new Rect(0f, 0f, 1f, 1f);

	/// <summary>
	/// The texture shown; it is the material's main texture too, as the widget draws through its material.
	/// </summary>
	public Texture mainTexture
	{
		get
		{
			if (mTexture == null && mMaterial != null) return mMaterial.mainTexture;
			return mTexture;
		}
		set
		{
			mTexture = value;
			if (mMaterial != null) mMaterial.mainTexture = value;
		}
	}

	public Material material
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}

	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; }
	}

	public override Vector2 relativeSize
	{
		get
		{
			Texture tex = mainTexture;
			if (tex == null) return Vector2.one;
			return new Vector2(tex.width * mRect.width, tex.height * mRect.height);
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex == null || tex.width <= 0 || tex.height <= 0) return;

		transform.localScale = new Vector3(Mathf.Round(tex.width * mRect.width), Mathf.Round(tex.height * mRect.height), 1f);
	}
}
