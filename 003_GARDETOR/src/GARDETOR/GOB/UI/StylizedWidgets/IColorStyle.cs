/*
 * Returns a Color from a style for an integer index.
 */
using UnityEngine;

namespace GARDETOR.GOB.UI.StylizedWidgets
{
    public interface IColorStyle
    {
        Color GetColor(int index);
    }
}
