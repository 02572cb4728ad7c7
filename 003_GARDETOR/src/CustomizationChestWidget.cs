using UnityEngine;

/// <summary>
/// The arsenal panel's line with the customization chest, shown while the panel is open.
/// </summary>
public class CustomizationChestWidget : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(true);
    }

    public void Deinit()
    {
        gameObject.SetActive(false);
    }
}
