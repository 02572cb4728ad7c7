using UnityEngine;

namespace evbenia.UI
{
    /// <summary>
    /// A shade over what lies under it, shown or hidden.
    /// </summary>
    public class FaderWidget : MonoBehaviour
    {
        public UIWidget shade;

        /// <summary>
        /// instant skips the fade, of which there is none here.
        /// </summary>
        public void Toggle(bool visible, bool instant)
        {
            shade.alpha = visible ? 1f : 0f;
        }
    }
}
