// Stand-in for NGUI 2.x widgets (UIWidget, UISprite and its kinds, UILabel), written from their callers.
// Nothing is drawn: a widget keeps the values the scripts set and read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// Sizes come from the atlas art, which is not loaded here.
	public virtual void MakePixelPerfect () { }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UITiledSprite : UISlicedSprite { }

public class UIFilledSprite : UISprite
{
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	static UIFont mBlankFont;

	UIFont mFont;
	string mText = "";
	public int lineWidth;
	public int maxLineCount;
	public bool supportEncoding = true;
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	// A label without a font asset gets a blank placeholder font, so measuring works.
	public UIFont font
	{
		get
		{
			if (mFont != null) return mFont;
			if (mBlankFont == null) mBlankFont = new GameObject("UIFont").AddComponent<UIFont>();
			return mBlankFont;
		}
		set { mFont = value; }
	}
}
