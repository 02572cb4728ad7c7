using UnityEngine;

namespace Cheats
{
    /// <summary>
    /// A cheat list's button: shows the cheat's name and opens the cheat when clicked.
    /// </summary>
    public class CheatButton : MonoBehaviour
    {
        private ICheat _cheat;
        private CheatPanel _panel;

        public void Setup(ICheat cheat, CheatPanel panel)
        {
            _cheat = cheat;
            _panel = panel;
            UILabel label = GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = cheat.Name;
            }
        }

        private void OnClick()
        {
            _cheat.Open(_panel);
        }
    }
}
