/// <summary>
/// Declares the same achievement and leaderboard names, with the same string values, as GPGSIds,
/// under a second class name. Every member is a public const string, so the compiler copies its
/// value into calling code, and a changed value reaches callers only after they are rebuilt.
/// Because the two classes are meant to agree, an edit to one entry needs the same edit in the
/// other. The class has no behaviour, so callers reference each identifier by its member name.
/// </summary>
public static class EM_GPGSIds
{
	/// <summary>
	/// Tier suffixes do not form a complete run. For example, bronze has an unsuffixed entry plus
	/// i, ii and iv through x, but no iii, so a loop over tier numbers would not find a member for
	/// every step.
	/// </summary>
	public const string achievement_bronze_star_collector_x = "YOUR_ACHIEVEMENT_BRONZE_STAR_COLLECTOR_X_ID";
	public const string achievement_shooting_master = "YOUR_ACHIEVEMENT_SHOOTING_MASTER_ID";
	/// <summary>
	/// Leaderboard and achievement entries share this class, and only the leaderboard_ prefix
	/// separates them.
	/// </summary>
	public const string leaderboard_multiplayer_ranking = "YOUR_LEADERBOARD_MULTIPLAYER_RANKING_ID";
	public const string achievement_silver_star_collector = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_ID";
	public const string achievement_gold_star_collector_i = "YOUR_ACHIEVEMENT_GOLD_STAR_COLLECTOR_I_ID";
	public const string achievement_silver_star_collector_iv = "YOUR_ACHIEVEMENT_SILVER_STAR_COLLECTOR_IV_ID";
	/// <summary>
	/// The level entries cover 10 to 80 in steps of ten, but they are listed out of order, so their
	/// position here means nothing.
	/// </summary>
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
