/// <summary>
/// Tooltip state lifecycle: Init with the owning machine, then Update and Deinit.
/// </summary>
public interface ITooltipState
{
    void Init(ITooltipMachine machine);
    void Update();
    void Deinit();
}
