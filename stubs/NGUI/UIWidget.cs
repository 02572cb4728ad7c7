// Stand-in for NGUI's UIWidget and its sprite and texture kinds: a coloured, sized rectangle,
// centred on its transform, that its anchors can move and resize. Nothing is drawn.
using UnityEngine;

public partial class UIWidget : UIRect
{
    [SerializeField]
    protected Color mColor = Color.white;

    [SerializeField]
    protected int mWidth = 100;

    [SerializeField]
    protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public int width
    {
        get { return mWidth; }
        // A width below 0 becomes 0 here; NGUI raises any width below the widget's minWidth to it.
        set { mWidth = Mathf.Max(0, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(0, value); }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    /// <summary>
    /// The body is empty in this stub; NGUI's widget rounds its local position to whole units and
    /// sets its scale to 1, keeping the sign.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }

    internal override Rect WorldRect
    {
        get
        {
            var p = transform.position;
            var s = transform.lossyScale;
            float w = mWidth * s.x;
            float h = mHeight * s.y;
            return new Rect(p.x - w / 2f, p.y - h / 2f, w, h);
        }
    }

    /// <summary>Each anchored edge goes to its rect's edges at relative, plus absolute.</summary>
    protected override void OnAnchor()
    {
        Rect own = WorldRect;
        float left = Edge(leftAnchor, own.xMin, true);
        float right = Edge(rightAnchor, own.xMax, true);
        float bottom = Edge(bottomAnchor, own.yMin, false);
        float top = Edge(topAnchor, own.yMax, false);
        var scale = transform.lossyScale;
        mWidth = Mathf.Max(0, Mathf.RoundToInt((right - left) / scale.x));
        mHeight = Mathf.Max(0, Mathf.RoundToInt((top - bottom) / scale.y));
        transform.position = new Vector3((left + right) / 2f, (bottom + top) / 2f, transform.position.z);
    }

    private static float Edge(AnchorPoint anchor, float current, bool horizontal)
    {
        var rect = anchor.Rect;
        if (rect == null)
        {
            return current;
        }
        Rect r = rect.WorldRect;
        return horizontal
            ? Mathf.Lerp(r.xMin, r.xMax, anchor.relative) + anchor.absolute
            : Mathf.Lerp(r.yMin, r.yMax, anchor.relative) + anchor.absolute;
    }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField]
    private float mFillAmount = 1f;

    /// <summary>The part of the sprite drawn, from 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField]
    private string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField]
    private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    /// <summary>Takes the size of the texture.</summary>
    public override void MakePixelPerfect()
    {
        if (mTexture != null)
        {
            width = mTexture.width;
            height = mTexture.height;
        }
    }
}

public class UIPanel : UIRect
{
    [SerializeField]
    private float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}
