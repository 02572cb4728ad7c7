// Stand-in for NGUI's UIRect: the base of widgets and panels, with an alpha and four anchors that
// tie its edges to another rectangle.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        [NonSerialized]
        public Transform target;

        [NonSerialized]
        public UIRect rect;

        public float relative;
        public int absolute;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        internal UIRect Rect
        {
            get { return rect != null ? rect : (target != null ? target.GetComponent<UIRect>() : null); }
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    /// <summary>Anchors all four edges to the target's edges.</summary>
    public void SetAnchor(Transform t)
    {
        foreach (var anchor in new[] { leftAnchor, rightAnchor, bottomAnchor, topAnchor })
        {
            anchor.target = t;
            anchor.rect = null;
            anchor.absolute = 0;
        }
        leftAnchor.relative = bottomAnchor.relative = 0f;
        rightAnchor.relative = topAnchor.relative = 1f;
        UpdateAnchors();
    }

    public void UpdateAnchors()
    {
        OnAnchor();
    }

    protected virtual void OnAnchor()
    {
    }

    /// <summary>The world rectangle the anchors measure from: the rect's own, or the target's point.</summary>
    internal virtual Rect WorldRect
    {
        get
        {
            var p = transform.position;
            return new Rect(p.x, p.y, 0f, 0f);
        }
    }
}
