// Stand-in for NGUI's UITooltip: the one tooltip shows a text in its label, or hides for none.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
    private static UITooltip _instance;

    public UILabel text;

    private void Awake()
    {
        _instance = this;
    }

    public static void Show(string tooltipText)
    {
        if (_instance == null)
        {
            return;
        }
        _instance.text.text = tooltipText;
        _instance.gameObject.SetActive(!string.IsNullOrEmpty(tooltipText));
    }
}
