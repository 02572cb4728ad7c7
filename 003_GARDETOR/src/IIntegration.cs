/*
 * Integration contract; InitializationChanged passes the integration itself with a bool, so one
 * handler can serve several integrations.
 */
using System;

public interface IIntegration
{

#region EVENTS

    event Action<IIntegration, bool> InitializationChanged;

#endregion EVENTS
	
#region PROPERTIES

    string Version { get; }

#endregion PROPERTIES

#region METHODS

    string Name();

    bool Supported();
    
    void Initialize();

    void SetDisabled();

    bool IsInitialized();

    bool IsEnabled();
    
#endregion METHODS

}
