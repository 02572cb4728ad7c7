using System;
using UnityEngine;

/// <summary>
/// The chest model that the chest window shows. Its animator plays the appear, open and thing-out
/// clips; ReadyOpenEvent comes when the appear has played and ReadyTakeEvent when the opening has
/// (or was skipped).
/// </summary>
public class ChestMonoObject : MonoBehaviour
{
    public Animator animator;
    public AudioClip uppearSound;
    public AudioClip openSound;
    public AudioClip thingOutSound;
    public float AppearLength = 1f;
    public float OpenLength = 1.5f;
    public float ThingOutLength = 1f;

    public event Action ReadyOpenEvent;
    public event Action ReadyTakeEvent;

    private readonly vp_Timer.Handle _timer = new vp_Timer.Handle();
    private bool _opening;

    public void StartAppear()
    {
        Play("Appear");
        vp_Timer.In(AppearLength, () => ReadyOpenEvent?.Invoke(), _timer);
    }

    public void StartOpen()
    {
        Play("Open");
        _opening = true;
        vp_Timer.In(OpenLength, Opened, _timer);
    }

    /// <summary>
    /// Ends the opening at once; does nothing at other times.
    /// </summary>
    public void SkipOpening()
    {
        if (_opening)
        {
            _timer.Cancel();
            Play("Skip");
            Opened();
        }
    }

    public void StartThingOut()
    {
        Play("ThingOut");
    }

    private void Opened()
    {
        _opening = false;
        ReadyTakeEvent?.Invoke();
    }

    private void Play(string trigger)
    {
        if (animator != null)
        {
            animator.SetTrigger(trigger);
        }
    }

    private void OnDestroy()
    {
        _timer.Cancel();
    }
}
