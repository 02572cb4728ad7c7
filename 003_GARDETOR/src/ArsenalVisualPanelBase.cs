using System;
using UnityEngine;

/// <summary>
/// A panel of the arsenal window, open between OnOpen and OnClose; it tells of the parameters the
/// player chose.
/// </summary>
public abstract class ArsenalVisualPanelBase<T> : MonoBehaviour
{
    public abstract event Action<T> ParameterChanged;

    public bool IsInited { get; private set; }

    public virtual void OnOpen(T parameters)
    {
        IsInited = true;
    }

    public virtual void OnClose()
    {
        IsInited = false;
    }
}
