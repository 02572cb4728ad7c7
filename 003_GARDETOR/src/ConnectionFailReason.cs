/// <summary>
/// Connection failure codes with explicit values 0 to 7 that keep each number fixed.
/// </summary>
public enum ConnectionFailReason
{
	NO_ERROR = 0,
	CONNECTION_FAIL = 1,
	SERVER_DISCONNECT = 2,
	CLIENT_ERROR = 3,
	SECOND_CONNECTION_DISCONNECT = 4,
	SPEEDHACK_ACTIVE = 5,
	SECOND_CONNECTION_FAIL_REQUEST = 6,
	SECOND_CONNECTION_SERVICE_FAIL = 7,
}
