/// <summary>
/// The points received from the server, before IPointFilter filters them.
/// </summary>
public class NTVCPContainer
{
}
