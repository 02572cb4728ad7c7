using System;

/// <summary>
/// The state every analytics integration shares: enabled until SetDisabled, initialised when its
/// SDK says so. InitializationChanged is raised on each change.
/// </summary>
public abstract class IntegrationBase : IIntegration
{
    private bool _initialized;
    private bool _disabled;

    public event Action<IIntegration, bool> InitializationChanged;

    public abstract string Version { get; }

    public abstract string Name();

    public abstract bool Supported();

    public abstract void Initialize();

    public void SetDisabled()
    {
        _disabled = true;
    }

    public bool IsInitialized()
    {
        return _initialized;
    }

    public bool IsEnabled()
    {
        return !_disabled;
    }

    protected void SetInitialized(bool initialized)
    {
        if (_initialized == initialized)
        {
            return;
        }
        _initialized = initialized;
        InitializationChanged?.Invoke(this, initialized);
    }
}
