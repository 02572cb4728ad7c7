/// <summary>
/// The kind of device the game runs on (ISystemInfoSource.DeviceLocalType).
/// </summary>
public class DeviceTypeInfo
{
}
