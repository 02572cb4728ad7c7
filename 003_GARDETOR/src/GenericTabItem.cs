using UnityEngine;

/// <summary>
/// A tab: the button that selects it.
/// </summary>
public class GenericTabItem : MonoBehaviour
{
    public UIButton Button;
}
