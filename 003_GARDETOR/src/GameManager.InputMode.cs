using UnityEngine;

public partial class GameManager
{
    /// <summary>
    /// What the player's controls may do: everything in battle input mode, nothing while the UI has
    /// the keys (free input mode).
    /// </summary>
    public InputTypes AllowedInput { get; private set; } = InputTypes.Enabled;

    public void SetBattleInputMode(bool lockCursor)
    {
        AllowedInput = InputTypes.Enabled;
        LockCursor(lockCursor);
    }

    public void SetFreeInputMode(bool lockCursor)
    {
        AllowedInput = InputTypes.Disabled;
        LockCursor(lockCursor);
    }

    private static void LockCursor(bool locked)
    {
        Cursor.lockState = locked ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !locked;
    }
}
