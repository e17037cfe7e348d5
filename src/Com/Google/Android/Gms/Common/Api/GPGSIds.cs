/// <summary>
/// Holds achievement and leaderboard names as public constant strings and declares the result,
/// callback and stats interfaces under the Com.Google.Android.Gms namespaces. Each member is a
/// const, so its value is compiled into any calling code, and a changed value reaches callers only
/// after they are rebuilt. EM_GPGSIds declares the same names with the same values, so an edit here
/// has to be repeated there for the two to stay in step. The interfaces tie together:
/// ResultCallback accepts only Result types, and the stats result interface extends Result, so it
/// reports a status next to its player stats.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Tier suffixes such as _x, _ii and _2 are separate names. Nothing in the class ranks or
	/// groups them, so each tier has to be referenced by its own member.
	/// </summary>
	public const string achievement_bronze_star_collector_x = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_X_ID";
	public const string achievement_shooting_master = "YOUR_ACHIEVEMENT_SHOOTING_MASTER_ID";
	/// <summary>
	/// Leaderboard entries are mixed in among the achievements, and only the leaderboard_ prefix
	/// tells them apart.
	/// </summary>
	public const string leaderboard_multiplayer_ranking = "YOUR_LEADERBOARD_MULTIPLAYER_RANKING_ID";
	public const string achievement_silver_star_collector = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_ID";
	public const string achievement_gold_star_collector_i = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_I_ID";
	public const string achievement_silver_star_collector_iv = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_IV_ID";
	public const string achievement_level_30_reached = "YOUR_ACHIEVEMENT_LEVEL_30_REACHED_ID";
	public const string achievement_oh_my_mistake = "YOUR_ACHIEVEMENT_OH_MY_MISTAKE_ID";
	public const string achievement_level_80_reached = "YOUR_ACHIEVEMENT_LEVEL_80_REACHED_ID";
	public const string leaderboard_highest_score_in_the_time_race = "YOUR_LEADERBOARD_HIGHEST_SCORE_IN_THE_TIME_RACE_ID";
	public const string achievement_gold_star_collector_vii = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_VII_ID";
	public const string achievement_silver_star_collector_ii = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_II_ID";
	public const string achievement_bronze_star_collector_ii = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_II_ID";
	public const string achievement_bronze_star_collector_ix = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_IX_ID";
	public const string achievement_bronze_star_collector_iv = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_IV_ID";
	public const string achievement_level_10_reached = "YOUR_ACHIEVEMENT_LEVEL_10_REACHED_ID";
	public const string achievement_shooting_star = "YOUR_ACHIEVEMENT_SHOOTING_STAR_ID";
	public const string achievement_bronze_star_collector_viii = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_VIII_ID";
	public const string leaderboard_most_exp_points = "YOUR_LEADERBOARD_MOST_EXP_POINTS_ID";
	public const string achievement_gold_star_collector_viii = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_VIII_ID";
	public const string achievement_gold_star_collector_vi = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_VI_ID";
	public const string achievement_silver_star_collector_2 = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_2_ID";
	public const string achievement_bronze_star_collector = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_ID";
	public const string achievement_silver_star_collector_vi = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_VI_ID";
	public const string achievement_bronze_star_collector_vii = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_VII_ID";
	public const string achievement_silver_star_collector_i = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_I_ID";
	public const string achievement_level_60_reached = "YOUR_ACHIEVEMENT_LEVEL_60_REACHED_ID";
	public const string achievement_gold_star_collector_ii = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_II_ID";
	public const string achievement_silver_star_collector_ix = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_IX_ID";
	public const string achievement_silver_star_collector_x = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_X_ID";
	public const string achievement_level_40_reached = "YOUR_ACHIEVEMENT_LEVEL_40_REACHED_ID";
	public const string achievement_gold_star_collector_2 = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_2_ID";
	public const string achievement_level_50_reached = "YOUR_ACHIEVEMENT_LEVEL_50_REACHED_ID";
	public const string achievement_level_70_reached = "YOUR_ACHIEVEMENT_LEVEL_70_REACHED_ID";
	public const string achievement_bronze_star_collector_i = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_I_ID";
	public const string achievement_gold_star_collector_iv = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_IV_ID";
	public const string achievement_bronze_star_collector_vi = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_VI_ID";
	public const string achievement_gold_star_collector_x = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_X_ID";
	public const string achievement_silver_star_collector_vii = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_VII_ID";
	public const string achievement_shooting_king = "YOUR_ACHIEVEMENT_SHOOTING_KING_ID";
	public const string achievement_silver_star_collector_viii = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_VIII_ID";
	public const string achievement_level_20_reached = "YOUR_ACHIEVEMENT_LEVEL_20_REACHED_ID";
	public const string achievement_gold_star_collector = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_ID";
	public const string achievement_an_ace_marksman_appears = "YOUR_ACHIEVEMENT_AN_ACE_MARKSMAN_APPEARS_ID";
	public const string achievement_gold_star_collector_ix = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_IX_ID";
	public const string achievement_bronze_star_collector_v = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_V_ID";
}

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Every result exposes its status through getStatus. ResultCallback's constraint relies on
	/// this interface, so a callback can only be declared for types that carry a status.
	/// </summary>
	public interface Result
	{
		Status getStatus();
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// The R : Result constraint lets onResult work with any derived result while still being able
	/// to read its status.
	/// </summary>
	public interface ResultCallback<R> where R : Result
	{
		void onResult (R arg_Result_1);
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Because it extends Result, a loaded stats result answers getStatus as well as
	/// getPlayerStats.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		/// <summary>
		/// The returned pending result is typed on Stats_LoadPlayerStatsResultObject, which is a
		/// different type from the Stats_LoadPlayerStatsResult interface declared above.
		/// </summary>
		global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats (global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}

}
