// Stand-in for NGUI's widgets (the NGUI asset is outside code that can't be had): UIRect, UIWidget,
// UIBasicSprite, UISprite, UITexture, UILabel, UIPanel, UIRoot, UIAnchor. Nothing is drawn; each keeps
// what is set on it.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public abstract float alpha { get; set; }

	// No anchors are laid out here, so there is nothing to recompute.
	public void ResetAnchors() { }
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected Texture mTexture;
	[SerializeField] protected AspectRatioSource mKeep = AspectRatioSource.Free;
	[SerializeField] protected float aspectRatio = 1f;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }

	public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = value;
			if (mKeep == AspectRatioSource.BasedOnWidth) mHeight = (int)System.MathF.Round(mWidth / aspectRatio);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = value;
			if (mKeep == AspectRatioSource.BasedOnHeight) mWidth = (int)System.MathF.Round(mHeight * aspectRatio);
		}
	}

	// Choosing a source other than Free keeps the current width/height ratio from then on.
	public AspectRatioSource keepAspectRatio
	{
		get { return mKeep; }
		set
		{
			mKeep = value;
			if (value != AspectRatioSource.Free && mHeight != 0) aspectRatio = (float)mWidth / mHeight;
		}
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
		if (mKeep != AspectRatioSource.Free && h != 0) aspectRatio = (float)w / h;
	}

	// Takes the size of the texture shown; a widget without one keeps its size.
	public virtual void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex != null && tex.width > 0 && tex.height > 0) SetDimensions(tex.width, tex.height);
	}
}

public abstract class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite { }

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] protected string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize = 16;
	public Font trueTypeFont;
	public FontStyle fontStyle;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public bool applyGradient;
	public Color gradientTop = Color.white;
}

public class UIPanel : UIRect
{
	[SerializeField] protected float mAlpha = 1f;

	public Vector2 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }

	public Vector2 GetWindowSize() { return new Vector2(Screen.width, Screen.height); }
}

public class UIRoot : MonoBehaviour { }

public class UIAnchor : MonoBehaviour { }
