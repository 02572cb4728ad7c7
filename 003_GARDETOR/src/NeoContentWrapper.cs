using evbenia.UI;
using UnityEngine;

/// <summary>
/// A content panel of a window, switched by the window's ContentWrapperController: Initialize runs
/// when it is shown, Terminate when it is hidden or destroyed with its window.
/// </summary>
public class NeoContentWrapper : MonoBehaviour
{
    /// <summary>The window that last showed the panel.</summary>
    public BaseWindow Owner { get; private set; }

    public bool IsInitialized { get; private set; }

    protected virtual void Initialize()
    {
    }

    protected virtual void Terminate()
    {
    }

    /// <summary>Shows or hides the panel: through its animation controller's visible and hidden states
    /// when useAnimator and it has one, else by activating it.</summary>
    public virtual void SetVisible(bool visible, bool useAnimator = true)
    {
        var animator = useAnimator ? GetComponent<UIAnimationController>() : null;
        if (animator != null)
        {
            gameObject.SetActive(true);
            animator.PlayState(visible ? UIAnimationState.UIAnimationStates.visible : UIAnimationState.UIAnimationStates.hidden);
        }
        else
        {
            gameObject.SetActive(visible);
        }
    }

    internal void Open(BaseWindow owner)
    {
        Owner = owner;
        gameObject.SetActive(true);
        if (!IsInitialized)
        {
            IsInitialized = true;
            Initialize();
        }
        SetVisible(true);
    }

    internal void Close()
    {
        SetVisible(false, false);
        if (IsInitialized)
        {
            IsInitialized = false;
            Terminate();
        }
    }

    private void OnDestroy()
    {
        if (IsInitialized)
        {
            IsInitialized = false;
            Terminate();
        }
    }
}
