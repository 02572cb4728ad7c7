/// <summary>
/// Registers panels by name and opens one with typed parameters, with Init and Deinit hooks.
/// </summary>
public interface IVisualPanelSystem<T>
{
    void Init();
    void AddPanel(string panelName, IVisualPanel<T> panel);
    void OpenPanel(string panelName, T panelParameters);
    void Deinit();
}
