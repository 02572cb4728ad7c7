using UnityEngine;

/// <summary>
/// The context of a player named in the chat: one widget, opened at a position for a nick.
/// </summary>
public class ContextWidget : MonoBehaviour
{
    public UILabel nickLabel;

    public static ContextWidget Current { get; private set; }

    public string Nick { get; private set; }

    public static void ExplainNick(Vector3 position, string nick)
    {
        if (Current == null)
        {
            Current = Instantiate(Resources.Load<GameObject>("ContextWidget")).GetComponent<ContextWidget>();
        }
        Current.Nick = nick;
        Current.nickLabel.text = nick;
        Current.transform.position = position;
        Current.gameObject.SetActive(true);
    }
}
