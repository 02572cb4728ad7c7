using UnityEngine;

/// <summary>
/// One place in a scroller that shows a content item and can be selected.
/// </summary>
public abstract class ScrollerContainerBase : MonoBehaviour
{
    /// <summary>
    /// Shown while the container is selected.
    /// </summary>
    [SerializeField]
    private GameObject _selection;

    private IMetaContentData _content;

    protected virtual void Awake()
    {
    }

    public IMetaContentData GetContent()
    {
        return _content;
    }

    /// <summary>
    /// Hides the content shown before, if any, and shows this one.
    /// </summary>
    public void Show(IMetaContentData content)
    {
        if (_content != null)
        {
            HandleHide();
        }
        _content = content;
        HandleShow(content);
    }

    /// <summary>
    /// Hides the content shown, if any.
    /// </summary>
    public void Hide()
    {
        if (_content != null)
        {
            HandleHide();
            _content = null;
        }
    }

    public void OnSelect()
    {
        _selection.SetActive(true);
    }

    public void OnDeselect()
    {
        _selection.SetActive(false);
    }

    protected abstract void HandleShow(IMetaContentData metaContentData);

    protected abstract void HandleHide();
}
