// Stands in for NGUI's UISprite: a widget showing a sprite of an atlas by name.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	UIAtlas mAtlas;
	string mSpriteName;
	Type mType = Type.Simple;
	float mFillAmount = 1f;

	UIAtlas.Sprite mSprite;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; mSprite = null; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; mSprite = null; }
	}

	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// The atlas's sprite of this name. Art is not shipped: a name the atlas does not hold gives a blank sprite of that name.
	/// </summary>
	public UIAtlas.Sprite GetAtlasSprite()
	{
		if (mSprite == null || mSprite.name != mSpriteName)
		{
			mSprite = (mAtlas != null) ? mAtlas.GetSprite(mSpriteName) : null;
			if (mSprite == null)
			{
				mSprite = new UIAtlas.Sprite();
				mSprite.name = mSpriteName;
			}
		}
		return mSprite;
	}

	public override Vector2 relativeSize
	{
		get
		{
			Rect outer = GetAtlasSprite().outer;
			return new Vector2(outer.width, outer.height);
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mAtlas == null || mAtlas.GetSprite(mSpriteName) == null) return;

		Rect outer = GetAtlasSprite().outer;
		transform.localScale = new Vector3(Mathf.Round(outer.width), Mathf.Round(outer.height), 1f);
	}
}
