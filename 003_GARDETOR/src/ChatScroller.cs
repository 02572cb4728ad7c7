/*
 * Forwards hover over the chat scroller to the window controller's OnScrollerHover.
 */
using UnityEngine;

public class ChatScroller : MonoBehaviour
{
    public ChatWindowController chatWindowController;

    public void OnHover(bool isHover)
    {
        chatWindowController.OnScrollerHover(isHover);
    }
}
