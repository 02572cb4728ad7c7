// Stand-in for UFPS's first-person camera: the mouse settings that the battle cheat panel edits.
// Nothing is rendered and there are no state presets, so the current settings are the default state.
using UnityEngine;

public class vp_FPCamera : MonoBehaviour
{
    public bool MouseAcceleration;
    public float MouseAccelerationThreshold = 0.4f;
    public int MouseSmoothSteps = 10;
    public float MouseSmoothWeight = 0.5f;

    /// <summary>Takes the current settings as the state the camera returns to.</summary>
    public void RefreshDefaultState()
    {
    }
}
