/*
 * Why a transport connection failed: the server was unreachable or refused it.
 */
namespace PrideRen.NetModule.StreamTransport
{	
	public enum TransportConnectFailedReason
	{
		SERVER_UNREACHABLE,
		SERVER_REFUSED
	}
}
