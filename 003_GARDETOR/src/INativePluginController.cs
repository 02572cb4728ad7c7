using SimpleJSON;
using UnityEngine;

/// <summary>
/// Represents common native plugin interface.
/// </summary>
public interface INativePluginController
{
    /// <summary>
    /// Init controller with GameObject in scene.
    /// </summary>
    /// <param name="gameObject">GameObject used by controller.</param>
    void Init(GameObject gameObject);

    /// <summary>
    /// Check Launch Blocker status on Android.
    /// </summary>
    bool HaveLaunchBlockerProblem();

    /// <summary>
    /// Check Test Mode enabled on Android.
    /// </summary>
    bool TestModeEnabled();

    /// <summary>
    /// Checks if VK available
    /// </summary>
    bool IsVKAvailable();

    /// <summary>
    /// Checks of FB available 
    /// </summary>
    bool IsFBAvailable();

    /// <summary>
    /// Gets the result of piracy check.
    /// </summary>
    /// <returns>Piracy verification result. <c>null</c> if result is not available.</returns>
    JSONObject GetPiracyVerifyResult();
    /// <summary>
    /// These return concrete integration types, unlike the IIntegration interface used elsewhere.
    /// </summary>
    IntegrationVkSdk IntegrationVK();
    IntegrationFacebook IntegrationFB();
}
