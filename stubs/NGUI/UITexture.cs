// Stands in for NGUI's UITexture: a widget showing a whole texture through its material.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;
	Material mMaterial;
	Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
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
			if (mTexture == null) return Vector2.one;
			return new Vector2(mTexture.width * mRect.width, mTexture.height * mRect.height);
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mTexture == null || mTexture.width <= 0 || mTexture.height <= 0) return;

		transform.localScale = new Vector3(Mathf.Round(mTexture.width * mRect.width), Mathf.Round(mTexture.height * mRect.height), 1f);
	}
}
