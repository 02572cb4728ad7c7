/*
 * Forwards NGUI hover on the chat content to the window controller's OnContentHover.
 */
using UnityEngine;

public class ChatContent : MonoBehaviour
{
    public ChatWindowController chatWindowController;

    public void OnHover(bool isHover)
    {
        chatWindowController.OnContentHover(isHover);
    }
}
