/*
 * Holds string names for two request types.
 */
namespace PrideRen.Transporting
{
	public class RequestType {
		public const string INSTANTIATE = "Instantiate";
        public const string BATTLE_SEND = "BattleSend";
	}
}
