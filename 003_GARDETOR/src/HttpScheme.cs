/// <summary>
/// Two URL schemes; Http is zero and is therefore the default value.
/// </summary>
public enum HttpScheme
{
	Http,
	Https
}
