/*
 * Locates each widget in a list of offer item widgets.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IWidgetLocator
{
    void LocateWidgets(List<OfferItemWidget> offerWidgets);
}
