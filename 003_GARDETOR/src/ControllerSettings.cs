/// <summary>
/// Plain values for running, joystick, auto-aim, hit box, sight distance, notice thresholds and
/// double tap, filled from data. The type only holds these values and does nothing with them
/// itself.
/// </summary>
public class ControllerSettings
{
    public int id;
    public float areaJoystickForRun;
    public float distanceSwitchingForRun;
    public float angleSwitchForRun;
    public float joystickSensitivity;
    public float autoAimSensitivityPercent;
    public float autoAimCameraLockForce;
    public float autoAimTargetDelta;
    public float autoAimTargetMin;
    public float autoAimTargetMax;
    public float autoAimTargetWidth;
    public float autoAimOppositeForcePercent;
    public float autoAimOppositeForceVerticalPercent;
    public float movementJoystickScale;
    public float touchDelicacy;
    public float enemyInSightsDistance;
    public float headHitboxScale;
    public float healthNotifyPercent;
    public float ammoNotifyPercent;
    public bool canDoubleTap;
    public float doubleTapTime;
    public float doubleTapThreshold;
}
