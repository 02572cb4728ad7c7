/*
 * Returns a widget locator for a given locator id string.
 */
using UnityEngine;

public interface IWidgetLocatorSource
{
    IWidgetLocator GetLocator(string locatorId);
}
