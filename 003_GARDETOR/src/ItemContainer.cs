/*
 * Base for one slot of the carousel. It turns NGUI input messages on its GameObject into C# events
 * and swaps the content it shows, letting subclasses draw and clear that content through
 * HandleShow and HandleHide.
 */
using System;
using UnityEngine;

public abstract class ItemContainer : MonoBehaviour
{
    public event Action<bool> Press = a => { };

    public event Action<ItemContainer> Click = a => { };

    public event Action DragStart = () => { };

    public event Action DragEnd = () => { };

    public event Action<Vector2> Dragging = a => { };

    private UIWidget _widget;
    private IMetaContentData _metaContentData;

    protected ItemContainer()
    {

    }

    private void Awake()
    {
        // SetAlpha and RefreshWidget rely on a UIWidget on the same GameObject.
        _widget = GetComponent<UIWidget>();
    }

    private void OnPress(bool isDown)
    {
        Press(isDown);
    }

    private void OnClick()
    {
        Click(this);
    }

    private void OnDragStart()
    {
        DragStart();
    }

    private void OnDragEnd()
    {
        DragEnd();
    }

    private void OnDrag(Vector2 delta)
    {
        Dragging(delta);
    }

    protected abstract void HandleShow(IMetaContentData metaContentData);

    protected abstract void HandleHide(IMetaContentData metaContentData);

    public void SetAlpha(float alpha)
    {
        _widget.alpha = alpha;
    }

    public void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// The previous content is hidden before the new one is shown; the first call has nothing to
    /// hide.
    /// </summary>
    public void Init(IMetaContentData metaContentData)
    {
        if (_metaContentData != null)
        {
            HandleHide(_metaContentData);
        }
        _metaContentData = metaContentData;
        HandleShow(_metaContentData);

        RefreshWidget();
    }

    public IMetaContentData GetMetaItem()
    {
        return _metaContentData;
    }

    private void RefreshWidget()
    {
        // Toggling twice leaves enabled unchanged but runs the widget's disable and enable
        // handlers once each.
        _widget.enabled = !_widget.enabled;
        _widget.enabled = !_widget.enabled;
    }
}
