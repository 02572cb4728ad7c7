/*
 * Drives the global chat window. Start wires the controller's callbacks, redraws history from
 * GlobalChatController filtered by the current preset, and appends live messages that the preset
 * accepts; the preset is redrawn on an override or a launcher follow event. Sent text goes to the
 * preset's MainChannel, moderators' "/mute" lines become mute commands, and CheckSlowmode caps how
 * many sends fit in a time window.
 */
using System.Collections.Generic;
using PrideRen;
using PrideRen.EventModel;
using PrideRen.Net;
using UnityEngine;

public class GlobalChatMessenger : MonoBehaviour
{
    ChatWindowController chatWindowController;

    /// <summary>
    /// Null means ChatPreset.Standard is used.
    /// </summary>
    ChatPreset customPreset;
    ChatPreset CurrentPreset
    {
        get
        {
            if (customPreset != null) return customPreset;
            else return ChatPreset.Standard;
        }
    }

    /// <summary>
    /// Server times of recent accepted sends; CheckSlowmode trims and counts them.
    /// </summary>
    private List<double> slowmodeHistory;

    private void Awake()
    {
        chatWindowController = GetComponent<ChatWindowController>();
        slowmodeHistory = new List<double>();
    }

    void Start()
    {
        chatWindowController.sendChatMessage = SendChatMessage;
        chatWindowController.lineSelect = OnLineSelect;
        chatWindowController.slowmodeCondition = CheckSlowmode;

        RedrawMessages();

        GlobalEvents.GetEvent<ChatMessageEvent>().Subscribe(
            OnChatMessageEvent,
            (args) => {
                // The preset is read when each event arrives, so an override filters later
                // messages without resubscribing.
                ChatPreset currentPreset = CurrentPreset;
                return currentPreset.CheckShow(args.ChatMessage);
            }
        );
        
        GlobalEvents.GetEvent<LauncherFollowEvent>().Subscribe(
            OnLauncherFollowEvent
        );
    }

    void OnDestroy()
    {
        GlobalEvents.GetEvent<ChatMessageEvent>().Unsubscribe(OnChatMessageEvent);
        GlobalEvents.GetEvent<LauncherFollowEvent>().Unsubscribe(OnLauncherFollowEvent);
    }

    public void OverridePreset( ChatPreset preset = null )
    {
        customPreset = preset;
        RedrawMessages();
    }

    void OnLauncherFollowEvent(LauncherFollowArgs args)
    {
        RedrawMessages();
    }

    private void RedrawMessages()
    { 
        // Clearing first makes a redraw replace the content rather than append to it.
        chatWindowController.Clear(); 
        List<ChatMessageVO> chatMessages = GlobalChatController.Get.FetchHistory(CurrentPreset); 
        foreach (var message in chatMessages) 
        { 
            AddMessage(message); 
        }    
    }

    void OnChatMessageEvent(ChatMessageEventArgs args)
    {
        AddMessage(args.ChatMessage);
    }

    private void AddMessage(ChatMessageVO chatMessageVO)
    {
        chatWindowController.AddMessage(chatMessageVO.FullChatMessage);
    }

    void SendChatMessage(string message)
    {
        bool isModerator = UserStorage.Get.CurrentUser.IsModerator;
        if (isModerator)
        { 
            // Splits on spaces, e.g. "/mute Nick 5400 spam" gives four parts; only the fourth word
            // is sent as the reason.
            var parts = message.Split(' '); 
            if (parts[0] == "/mute") 
            { 
                int time; 
                if (parts.Length >= 4 && int.TryParse(parts[2], out time)) 
                { 
                    // E.g. 5400 seconds is above an hour and becomes 3600; 150 becomes 120.
                    time = RoundTime(time); 
                    var cmd = new MuteLuasrvCommand(parts[1], time, parts[3]);
                    cmd.PrepareAndSend();
                }
                
                // Any moderator "/mute" line returns here, even a malformed one, so it never
                // reaches chat.
                return; 
            } 
        } 
        
        // The preset decides whether sending is allowed at all.
        if (CurrentPreset.CheckSend()) 
        { 
            new SendChatMessageLuasrvCommand(message, CurrentPreset.MainChannel).PrepareAndSend(); 
        }
    }

    bool CheckSlowmode()
    {
        var now = PrideRen.Net.ServiceManager.MainService.GetServerTime();
        var maxCount = ContentMap.Get.chatSettings.Value.slowmodeLimit;
        var timeLimit = ContentMap.Get.chatSettings.Value.slowmodeTime;
        var leased = now - timeLimit;

        // A limit below 1 turns slowmode off.
        if (maxCount < 1)
            return true;

        //Trim old records
        int count = 0;
        // Walks backward so RemoveAt does not skip the next entry.
        for (int i = slowmodeHistory.Count - 1; i > -1; i--)
        {
            var ticks = slowmodeHistory[i];
            // E.g. limit 3, window 10, now 100: entries 85, 92, 95 and 99 leave 85 removed and
            // count 3, so the send is refused and not recorded.
            if (ticks >= leased)
            {
                count++;
            }
            else
            {
                slowmodeHistory.RemoveAt(i);
            }
        }

        if (count >= maxCount)
            return false;

        slowmodeHistory.Add(now);
        return true;
    }
    
    void OnLineSelect( bool b )
    {
    }

    private int RoundTime( int time ) 
    { 
        // Up to an hour rounds down to whole minutes, above it to whole hours, e.g. 59 gives 0 and
        // 3700 gives 3600.
        if (time <= 3600)
        {
            return time / 60 * 60;
        }
        return time / 3600 * 3600;
    } 
}
