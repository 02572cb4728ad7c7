using UnityEngine;

/// <summary>
/// Fills a row of recycled widgets from a list: Init makes rowCount rows, each holding a copy of
/// itemPrefab, and widget i shows the list's entry first + i, where first follows the scroll view.
/// </summary>
public class MSScrollViewDataSource : MonoBehaviour
{
    public MSScrollView scrollView;
    public GameObject itemPrefab;
    public int rowCount = 6;
    public int rowWidth = 100;

    protected UIWidget[] _widgets;
    protected int _itemCount;

    private int _first;
    private float _position;

    public virtual void Init()
    {
        _widgets = new UIWidget[rowCount];
        for (int i = 0; i < rowCount; i++)
        {
            _widgets[i] = new GameObject("Row" + i).AddComponent<UIWidget>();
            _widgets[i].width = rowWidth;
            _widgets[i].transform.SetParent(transform, false);
            _widgets[i].transform.localPosition = new Vector3(i * rowWidth, 0f, 0f);
            Instantiate(itemPrefab, _widgets[i].transform);
        }
        scrollView.onScroll = Move;
    }

    public void SetItemsCount(int count)
    {
        _itemCount = count;
    }

    /// <summary>
    /// Shows the list from the entry at startIndex, or as near as the list's end allows.
    /// </summary>
    public void Reset(int count, int startIndex)
    {
        _itemCount = count;
        _first = Mathf.Clamp(startIndex, 0, Mathf.Max(0, count - _widgets.Length));
        _position = _first;
        Fill();
    }

    /// <summary>
    /// The widget now shows the entry at contentIndex.
    /// </summary>
    public virtual void UpdateWidget(int widgetIndex, int contentIndex)
    {
    }

    private void Move(float delta)
    {
        _position = Mathf.Clamp(_position + delta, 0f, Mathf.Max(0, _itemCount - _widgets.Length));
        int first = Mathf.RoundToInt(_position);
        if (first != _first)
        {
            _first = first;
            Fill();
        }
    }

    private void Fill()
    {
        for (int i = 0; i < _widgets.Length && _first + i < _itemCount; i++)
        {
            UpdateWidget(i, _first + i);
        }
    }
}
