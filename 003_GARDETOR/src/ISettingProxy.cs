using System.Collections.Generic;

/// <summary>
/// Manipulates setting values, interacting with a storage service.
/// </summary>
public interface ISettingProxy
{

    // INSTANCE METHODS:

    #region Public methods

    /// <summary>
    /// Find setting and update <c>currentValue</c> and <c>savedValue</c>.
    /// </summary>
    void Init();

    /// <summary>
    /// Save <c>currentValue</c> in <c>savedValue</c>.
    /// Send <c>savedValue</c> to setting service.
    /// </summary>
    void Save();


    /// <summary>
    /// Saves the <c>systemValue</c>
    /// </summary>
    void SaveSystemValue();
    /// <summary>
    /// Load <c>savedValue</c> from setting service.
    /// Set <c>savedValue</c> in <c>schemeView</c>,
    /// when <c>Prefered</c> setting type.
    /// </summary>
    void Load();

    /// <summary>
    /// Resets the setting to it's default value
    /// </summary>
    void ResetToDefault();

    /// <summary>
    /// Returns previously saved setting value
    /// </summary>
    string GetSavedValue();

    /// <summary>
    /// Returns system value
    /// </summary>
    string GetSystemValue();

    #endregion Public methods



    // INSTANCE PROPERTIES:

    #region Public properties

    /// <summary>
    /// For read: returns <c>currentValue</c> of setting.
    /// 
    /// For write: set <c>currentValue</c> of setting.
    /// </summary>
    string Value
    {
        // Setting Value changes only the current value. Save must be called to store it.
        get;
        set;
    }

    /// <summary>
    /// Gets the list of all possible setting values of current setting.
    /// </summary>
    List<string> GetValueList( );

    #endregion
}
