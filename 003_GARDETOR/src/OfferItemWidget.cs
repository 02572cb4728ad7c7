using UnityEngine;

/// <summary>
/// An offer's widget, placed by an IWidgetLocator.
/// </summary>
public class OfferItemWidget : MonoBehaviour
{
}
