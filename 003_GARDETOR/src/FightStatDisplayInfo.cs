/*
 * Holds a fight-stat display mode and raises Changed when the setter assigns a different mode; the
 * constructor's value raises nothing.
 */
using System;

public sealed class FightStatDisplayInfo : IFightStatDisplayInfo
{
    public event EventHandler Changed;

    public FightStatDisplayMode DisplayMode
    {
        get
        {
            return _displayMode;
        }

        set
        {
            if (_displayMode != value)
            {
                _displayMode = value;
                OnChanged();
            }
        }
    }

    private FightStatDisplayMode _displayMode;

    public FightStatDisplayInfo(FightStatDisplayMode displayMode)
    {
        _displayMode = displayMode;
    }

    private void OnChanged()
    {
        // Copying to a local keeps the null check and the call on the same delegate.
        var handler = Changed;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
}
