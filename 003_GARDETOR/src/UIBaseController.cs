using UnityEngine;

/// <summary>
/// A part of a window that the window starts and closes.
/// </summary>
public abstract class UIBaseController : MonoBehaviour
{
    public virtual void Init()
    {
    }

    public virtual void Close()
    {
    }
}
