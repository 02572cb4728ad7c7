/*
 * Forwards hover over the turn button to the window controller's OnTurnButtonHover.
 */
using UnityEngine;

public class ChatTurnButton : MonoBehaviour
{
    public ChatWindowController chatWindowController;

    public void OnHover(bool isHover)
    {
        chatWindowController.OnTurnButtonHover(isHover);
    }
}
