/*
 * Binds cheat-panel controls to the local player's first-person camera mouse settings. Awake
 * registers change handlers; OnEnable finds the vp_FPCamera under GameManager's selfPlayerGO and
 * loads its values into the controls, scaled into the sliders' 0 to 1 range. Each handler scales
 * back, rounds, writes to the camera and updates its label, and OnDisable calls
 * RefreshDefaultState on the camera.
 */
using System;
using UnityEngine;

public class BattleCheatsCameraSettingsHelper : MonoBehaviour
{
    public UIButton backButton;
    public UIToggle accelerationToggle;
    public UISlider accelerationThresholdSlider;
    public UISlider smoothStepsSlider;
    public UISlider smoothWeightSlider;
    public UILabel accelerationThresholdValueLabel;
    public UILabel smoothStepsValueLabel;
    public UILabel smoothWeightLabel;
    /// <summary>
    /// Looked up again on each OnEnable; every handler writes through it, so they rely on OnEnable
    /// having run first.
    /// </summary>
    vp_FPCamera playerCamera;

    void Awake()
    {
        backButton.onClick.Add(new EventDelegate(OnBackButtonClick));
        accelerationToggle.onChange.Add(new EventDelegate(OnAccelerationToggleChange));
        accelerationThresholdSlider.onChange.Add(new EventDelegate(OnAccelerationThresholdSliderChange));
        smoothStepsSlider.onChange.Add(new EventDelegate(OnSmoothStepsSliderChange));
        smoothWeightSlider.onChange.Add(new EventDelegate(OnSmoothWeightSliderChange));
    }

    void OnEnable()
    {
        GameObject playerGameObject = GameManager.Get.selfPlayerGO;
        playerCamera = playerGameObject.GetComponentInChildren<vp_FPCamera>();

        accelerationToggle.value = playerCamera.MouseAcceleration;
        // Steps are shown as a fraction of 20, so 10 steps sets the slider to 0.5.
        smoothStepsSlider.value = playerCamera.MouseSmoothSteps / 20f;
        smoothWeightSlider.value = playerCamera.MouseSmoothWeight;
        // Threshold is shown as a fraction of 5, so a threshold of 2.5 sets the slider to 0.5.
        accelerationThresholdSlider.value = playerCamera.MouseAccelerationThreshold / 5f;
    }

    void OnDisable()
    {
        playerCamera.RefreshDefaultState();
    }

    void OnBackButtonClick()
    {
    }

    void OnAccelerationToggleChange()
    {
        playerCamera.MouseAcceleration = accelerationToggle.value;
    }

    void OnAccelerationThresholdSliderChange()
    {
        // Scales the slider by 5 and keeps one decimal, e.g. slider 0.333 gives 1.665, stored as
        // 1.7.
        playerCamera.MouseAccelerationThreshold = (float)Math.Round( accelerationThresholdSlider.value * 5f, 1 );
        accelerationThresholdValueLabel.text = playerCamera.MouseAccelerationThreshold.ToString();
    }

    void OnSmoothStepsSliderChange()
    {
        // Scales by 20 and clamps to 1..20, so slider 0 still gives 1 step, and 0.52 gives 10.4,
        // rounded to 10.
        int smoothSteps = Mathf.Clamp(Mathf.RoundToInt(smoothStepsSlider.value * 20), 1, 20);
        playerCamera.MouseSmoothSteps = smoothSteps;
        smoothStepsValueLabel.text = playerCamera.MouseSmoothSteps.ToString();
    }

    void OnSmoothWeightSliderChange()
    {
        // Weight uses the slider value directly, kept to two decimals, e.g. 0.347 becomes 0.35.
        playerCamera.MouseSmoothWeight = (float)Math.Round( smoothWeightSlider.value, 2 );
        smoothWeightLabel.text = playerCamera.MouseSmoothWeight.ToString();
    }
}
