/*
 * Keeps one notice widget, made from a Resources prefab on first use of instance; Show fills and
 * activates it, and Update hides it once its time is up.
 */
using UnityEngine;

/// <summary>
/// The one passing notice on screen: a text, with an icon if given, shown for a while.
/// </summary>
public class NeoNotificationWidget : MonoBehaviour
{
    private static NeoNotificationWidget _instance;

    public UILabel label;
    public UISprite icon;

    private float _hideTime;

    public static NeoNotificationWidget instance
    {
        get
        {
            if (_instance == null)
            {
                // Unity's null check is also true for a destroyed widget, so a new copy is made
                // then.
                _instance = Instantiate(Resources.Load<GameObject>("NeoNotificationWidget")).GetComponent<NeoNotificationWidget>();
            }
            return _instance;
        }
    }

    public void Show(string text, string iconName = null, float duration = 3f)
    {
        label.text = text;
        icon.spriteName = iconName;
        icon.gameObject.SetActive(iconName != null);
        // Shown at 10 s with the default 3 s, the notice hides at the first Update at or after 13
        // s.
        _hideTime = Time.time + duration;
        gameObject.SetActive(true);
    }

    private void Update()
    {
        if (Time.time >= _hideTime)
        {
            gameObject.SetActive(false);
        }
    }
}
