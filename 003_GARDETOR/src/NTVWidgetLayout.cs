/// <summary>
/// Lays out the widgets under it in a column, downwards.
/// </summary>
public class NTVWidgetLayout : NTVVerticalLayout
{
}
