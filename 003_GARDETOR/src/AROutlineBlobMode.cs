/// <summary>
/// Three blob outline modes; Default is zero, so default(AROutlineBlobMode) is Default.
/// </summary>
public enum AROutlineBlobMode
{
	Default,
	SelectedOnly,
	All,
}
