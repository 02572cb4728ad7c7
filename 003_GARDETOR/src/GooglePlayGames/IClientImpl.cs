/*
 * Internal contract for platform client parts: it builds a platform configuration, builds a token
 * client for a player id with a reset flag, and fetches player stats through a native API client
 * pointer, passing a status code and the stats to a callback.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using System;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		PlatformConfiguration CreatePlatformConfiguration();

		TokenClient CreateTokenClient(string playerId, bool reset);

        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
	}
}
