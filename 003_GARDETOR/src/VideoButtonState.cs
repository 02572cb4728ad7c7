/*
 * Video button states: disabled, ready, waiting or hidden, numbered 0 to 3.
 */
using UnityEngine;

public enum VideoButtonState
{
    Disabled,
    Ready,
    Waiting,
    Hidden
}
