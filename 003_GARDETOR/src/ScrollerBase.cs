using UnityEngine;

/// <summary>
/// A scroller run by IScrollerState states.
/// </summary>
public abstract class ScrollerBase : MonoBehaviour
{
}
