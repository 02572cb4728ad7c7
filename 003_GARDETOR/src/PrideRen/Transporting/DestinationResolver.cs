/*
 * Decides how an RPC reaches its destination. TranslateTarget turns a DestinationType into the
 * numeric target sent through Transport.Connection. LocalCallNeeded decides whether the call also
 * runs on this client, either through a supplied callback or by packing the action for
 * Transport.Dispatcher.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;


namespace PrideRen.Transporting
{
	public class DestinationResolver {
		/// <summary>
		/// Group destinations share a code, so All and AllExceptMe both send -1, and
		/// LocalCallNeeded decides whether "me" is included. Types not listed here are treated as a
		/// player id.
		/// </summary>
		private Dictionary<DestinationType, int> translationMap = new Dictionary<DestinationType, int> {
			{ DestinationType.AllExceptMe, -1 },
			{ DestinationType.All, -1 },
			{ DestinationType.EnemyTeam, -7 },
			{ DestinationType.EnemyTeamAndMe, -7 },
			{ DestinationType.MyTeamExceptMe, -4 },
			{ DestinationType.MyTeam, -4 }
		};


		public DestinationResolver() {
		}

		public void SendInternalRPC(string methodName, int objectID, int ownerID, AmfArray data, DestinationType destination, int playerId, Action localCall = null) {
			// Offline mode and Me skip the network, so for Me only the local step runs.
			if (NetCallNeeded(destination)) {
				int target = TranslateTarget(destination, playerId);
				Transport.Connection.SendInternalRPC(methodName, objectID, ownerID, data, target);
			}
			if (LocalCallNeeded(destination)) {
				if (localCall == null)
				{
					// The local packet carries target 0 because it never leaves the client.
					var packed = Transport.Connection.PackAction("internalRPC", methodName, objectID, ownerID, data, 0);
					PrideRen.Unity.Logging.Logger.AddRecord("SendInternalRPC local call. Method: " + methodName, packed, PrideRen.Unity.Logging.LoggerLevel.SYNC_SERVER_DATA);
					Transport.Dispatcher.OnInternalRPC(packed);
				}
				else
					localCall();
			}
		}

		public void SendExternalRPC(string methodName, int objectID, int ownerID, AmfArray data, DestinationType destination, int playerId, Action localCall = null) {
			if (NetCallNeeded(destination)) {
				int target = TranslateTarget(destination, playerId);
				Transport.Connection.SendExternalRPC(methodName, objectID, ownerID, data, target);
			}
			if (LocalCallNeeded( destination)) {
				if (localCall == null)
				{
					var packed = Transport.Connection.PackAction("externalRPC", methodName, objectID, ownerID, data, 0);
					PrideRen.Unity.Logging.Logger.AddRecord("SendExternalRPC local call. Method: " + methodName, PrideRen.Unity.Logging.LoggerLevel.SYNC_SERVER_DATA);
					Transport.Dispatcher.OnExternalRPC(packed);
				}
				else
					localCall();
			}
		}



		private int TranslateTarget(DestinationType destination, int playerId) {
			int target = 0;

			if (translationMap.ContainsKey(destination)) {
				target = translationMap[destination];
			}
			else {
				// For a destination outside the map, such as PlayerAndMe with playerId 5, the
				// target is 5; an id of 0 or less throws.
				target = playerId;
				if (target <= 0)
					throw new Exception("Player cannot have negative id");
			}

			return target;
		}

		private bool NetCallNeeded(DestinationType destination) {
            return !Transport.IsOfflineMode && destination != DestinationType.Me;
		}

		/// <summary>
		/// Destinations that include "me", plus All and MyTeam, also run locally; AllExceptMe,
		/// MyTeamExceptMe and EnemyTeam go only over the network.
		/// </summary>
		private bool LocalCallNeeded(DestinationType destination) {
			bool isNeeded = false;
			switch (destination) {
                case DestinationType.Me:
				case DestinationType.PlayerAndMe:
				case DestinationType.MyTeam:
				case DestinationType.All:
				case DestinationType.EnemyTeamAndMe:
					isNeeded = true;
					break;
				default:
					isNeeded = false;
					break;
			}
			return isNeeded;
		}
	}
}
