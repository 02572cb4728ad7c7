/*
 * Holds the content root transform handed to a tab's Init.
 */
using UnityEngine;

namespace GARDETOR.GOB.UI
{
    public class TabData
    {
        public TabData(Transform contentRoot)
        {
            ContentRoot = contentRoot;
        }
        public Transform ContentRoot { get; private set; }
    }
}
