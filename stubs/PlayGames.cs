// Stand-in for the Play Games plug-in and the Play Services Java bindings: plain declarations of the types that the game's src/GooglePlayGames and src/Com fragments name; nothing here talks to Play Services.

namespace Com.Google.Android.Gms.Common.Api
{
	public class GoogleApiClient
	{
	}

	public class Status
	{
		public int statusCode;

		public Status(int statusCode)
		{
			this.statusCode = statusCode;
		}

		public int getStatusCode()
		{
			return statusCode;
		}
	}

	/// <summary>
	/// A result still to come; the stand-in never delivers one.
	/// </summary>
	public class PendingResult<R> where R : Result
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	using Com.Google.Android.Gms.Common.Api;

	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
	{
		Status status;
		PlayerStats playerStats;

		public Stats_LoadPlayerStatsResultObject(Status status, PlayerStats playerStats)
		{
			this.status = status;
			this.playerStats = playerStats;
		}

		public Status getStatus()
		{
			return status;
		}

		public PlayerStats getPlayerStats()
		{
			return playerStats;
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
	}

	public enum CommonStatusCodes
	{
		Success = 0,
		InternalError = 8,
		Timeout = 15,
		Canceled = 16
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}

	public class TokenClient
	{
	}
}
