/*
 * Passes the input's NGUI selection changes to the window controller's OnLineSelect.
 */
using UnityEngine;

public class ChatInput : MonoBehaviour
{
    public ChatWindowController chatWindowController;
    protected virtual void OnSelect(bool isSelected)
    {
        chatWindowController.OnLineSelect(isSelected);
    }
}
