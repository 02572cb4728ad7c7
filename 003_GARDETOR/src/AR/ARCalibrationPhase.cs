/*
 * Names the three stages of AR calibration, with Idle as the default zero value.
 */
namespace AR
{
    public enum ARCalibrationPhase
    {
        Idle,
        SearchingForAnchor,
        SelectingAnchor,
    }
}
