/*
 * Which transform parts to sync: none, position, rotation or both.
 */
namespace PrideRen.NetModule.StreamTransport
{
	public enum ObjectSyncType
	{
		NONE,
		POSITION,
		ROTATION,
		BOTH
	}
}
