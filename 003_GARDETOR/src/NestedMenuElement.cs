using UnityEngine;

/// <summary>
/// An element of a NestedMenu; clicking it selects it.
/// </summary>
public class NestedMenuElement : MonoBehaviour
{
    private NestedMenu _menu;
    private int _index;
    private int _subIndex;

    internal void Bind(NestedMenu menu, int index, int subIndex)
    {
        _menu = menu;
        _index = index;
        _subIndex = subIndex;
    }

    protected virtual void OnClick()
    {
        if (_menu != null)
        {
            _menu.SelectElement(_index, _subIndex, false);
        }
    }
}
