/// <summary>
/// Ray outline modes; Disabled is zero, so an unset value disables rays.
/// </summary>
public enum AROutlineRayMode
{
	Disabled,
	All,
	Selected,
}
