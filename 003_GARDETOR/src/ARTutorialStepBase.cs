using System;
using PrideRen.EventModelUtils;
using PrideRen.EventModel;
using UnityEngine;

/// <summary>
/// This is a base class that represents one logical step of AR tutorial: for instance, AR needs to find a plane,
/// or user has to place a virtual model on it
/// </summary>
public abstract class ARTutorialStepBase
{
    /// <summary>
    /// Slot in the controller's step array; subclasses set it, and the controller advances by it.
    /// </summary>
    public int StepIndex { get; protected set; }

    public event Action StepFinishedEvent;

    protected ARTutorialStepBase() {}

    /// <summary>
    /// In the editor, pressing key 0 finishes the current step, standing in for device AR input.
    /// The subscription exists only in the editor.
    /// </summary>
    public virtual void Start()
    {
        if(Application.isEditor == true)
        {
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(OnBaseUpdate);
        }
    }

    /// <summary>
    /// Subclasses call this after their own cleanup.
    /// </summary>
    public virtual void Kill()
    {
        if(Application.isEditor == true)
        {
            OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(OnBaseUpdate);
        }
    }

    /// <summary>
    /// Raises StepFinishedEvent. Subclasses override it to Kill first, so the controller starts the
    /// next step with this one fully stopped.
    /// </summary>
    protected virtual void Finish()
    {
        var handler = StepFinishedEvent;
        if (handler != null)
        {
            handler();
        }
    }

    protected void SendUserHelpfulMessage(string message)
    {
        ARTutorMessageEventArgs args = new ARTutorMessageEventArgs(message);
        GlobalEvents.GetEvent<ARTutorMessageEvent>().Publish(args);
    }

    private void OnBaseUpdate()
    {
        if(Input.GetKeyUp(KeyCode.Alpha0) == true)
        {
            Finish();
        }
    }
}
