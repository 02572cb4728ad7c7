/*
 * Shows fight-related chat messages in the battle chat window and sends what the player types.
 * Start hands the window controller its send and line-select callbacks and subscribes to chat
 * events filtered to IsFightRelated; OnDestroy unsubscribes. Each incoming message is appended,
 * the content is faded in, and a coroutine fades it out again after SHOW_TIME unless input is
 * open. Accept opens the input, and Cancel or a send closes it and returns the game to battle
 * input mode.
 */
using PrideRen;
using PrideRen.EventModel;
using PrideRen.Net;
using UnityEngine;

public class BattleChatMessenger : MonoBehaviour
{
    /// <summary>
    /// Seconds the content stays visible after a message or a cancel before HideChatContent starts
    /// its one-second fade.
    /// </summary>
    const float SHOW_TIME = 4.0f;
    const float HIDE_TIME = 1.0f;

    /// <summary>
    /// Set on every Accept; when false, SendChatMessage overrides the mode's team channel with
    /// channel 1.
    /// </summary>
    public bool  _toTeam;
    /// <summary>
    /// True while the input is open. Accept toggles it, Cancel clears it, and HideChatContent reads
    /// it so the content does not fade while the player is typing.
    /// </summary>
    bool inProcess;
    Coroutine hideCoroutine;
    ChatWindowController chatWindowController;
    public bool InProcess
    {
        get{
            return inProcess;
        }
    }

    void Start ()
    {
        chatWindowController = GetComponent<ChatWindowController>();
        chatWindowController.sendChatMessage = SendChatMessage;
        chatWindowController.lineSelect = OnLineSelect;

        GlobalEvents.GetEvent<ChatMessageEvent>().Subscribe(
            OnChatMessageEvent,
            (args) => args.ChatMessage.IsFightRelated
        );
    }

    void OnDestroy()
    {
        GlobalEvents.GetEvent<ChatMessageEvent>().Unsubscribe(OnChatMessageEvent);
    }

    void OnChatMessageEvent(ChatMessageEventArgs args)
    {
        AddMessage(args.ChatMessage);
    }

    private void AddMessage(ChatMessageVO chatMessageVO)
    {
        chatWindowController.AddMessage(chatMessageVO.FullChatMessage);

        // A very short fade to full opacity makes the new line visible even if the content had
        // already faded out.
        TweenAlpha.Begin(chatWindowController.chatContent.gameObject, 0.05f, 1);
        // Each new message restarts the hide timer for the full SHOW_TIME display.
        if (hideCoroutine != null)
            StopCoroutine(hideCoroutine);
        hideCoroutine = StartCoroutine(HideChatContent());
    }
    
    void SendChatMessage(string message)
    {
        // Trimming means a whitespace-only message sends nothing but still closes the input below.
        message = message.Trim();
        if (!string.IsNullOrEmpty(message))
        {
            var user = UserStorage.Get.CurrentUser;
            // A muted user gets the input closed and battle input restored without any command
            // being sent.
            if (user != null && user.muted.IsBanned())
            {
                SetActiveInputAndBack(false);
                GameManager.Get.SetBattleInputMode(true);
                return;
            }
            
            IFightMode mode = FightController.Get.modeBehaviour;
            var channel = mode.GetTeamChannelForChat();

            if (!_toTeam)
                channel = 1;

            var cmd = new SendChatMessageLuasrvCommand(message, channel);
            cmd.PrepareAndSend();
        }
        
        SetActiveInputAndBack(false);
        GameManager.Get.SetBattleInputMode(true);
    }

    void OnLineSelect(bool b)
    {
        // Deselecting the line runs Cancel 0.1 seconds later rather than at once; selecting does
        // nothing here.
        if (!b)
            StartCoroutine(WaitAndCancel());
    }
    System.Collections.IEnumerator WaitAndCancel()
    {
        yield return new WaitForSeconds(0.1f);
        Cancel();
    }
    public void Accept(bool toTeam)
    {
        _toTeam = toTeam;
        // Toggling means a second Accept while open only sets inProcess to false; the widgets are
        // closed by Cancel or SendChatMessage.
        inProcess = !inProcess;

        if (inProcess)
        {
            SetActiveInputAndBack(true);

            GameManager.Get.SetFreeInputMode(false);
            // Marks the input selected and reports the selection to the controller, which records
            // it and calls back into OnLineSelect.
            chatWindowController.input.isSelected = true;
            chatWindowController.OnLineSelect( true );
        }
    }

    public void SetActiveInputAndBack(bool b)
    {
        NGUITools.SetActive(chatWindowController.backImage.gameObject, b);
        NGUITools.SetActive(chatWindowController.input.gameObject, b);

        // Showing also fades the content in; hiding leaves the content's fade to HideChatContent.
        if(b == true)
            TweenAlpha.Begin(chatWindowController.chatContent.gameObject, 0.15f, 1);
    }
    System.Collections.IEnumerator HideChatContent()
    {
        yield return new WaitForSeconds(SHOW_TIME);
        // Re-checked after the wait, so opening the input during those four seconds keeps the
        // content visible.
        if( !inProcess )
            TweenAlpha.Begin(chatWindowController.chatContent.gameObject, 1.0f, 0.0f);
    }

    public void Cancel()
    {
        inProcess = false;
        chatWindowController.input.isSelected = false;
        SetActiveInputAndBack(false);
        GameManager.Get.SetBattleInputMode(true);
        // Cancel restarts the same hide timer that AddMessage uses, so the content fades SHOW_TIME
        // after closing.
        if (hideCoroutine != null)
            StopCoroutine(hideCoroutine);
        hideCoroutine = StartCoroutine(HideChatContent());
    }
}
