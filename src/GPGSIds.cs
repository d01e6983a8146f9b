/// <summary>
/// Holds Google Play Games identifiers as compile-time string constants: five achievements and six
/// leaderboards, each named for its role. Code that unlocks an achievement or posts a score can
/// refer to these names. Changing an identifier then means editing only the string here, while
/// every caller keeps compiling unchanged.
/// </summary>
public static class GPGSIds
{
    public const string achievement_primary_drift_racing = "<ACHIEVEMENT_PRIMARY_DRIFT_RACING_ID>";
    public const string leaderboard_professional_championship = "<LEADERBOARD_PROFESSIONAL_CHAMPIONSHIP_ID>";
    public const string achievement_assassin_drift_racing = "<ACHIEVEMENT_ASSASSIN_DRIFT_RACING_ID>";
    public const string leaderboard_urban_rivals = "<LEADERBOARD_URBAN_RIVALS_ID>";
    public const string achievement_senior_drift_racing = "<ACHIEVEMENT_SENIOR_DRIFT_RACING_ID>";
    public const string achievement_elite_drift_racing = "<ACHIEVEMENT_ELITE_DRIFT_RACING_ID>";
    public const string leaderboard_club_league = "<LEADERBOARD_CLUB_LEAGUE_ID>";
    public const string leaderboard_best_score = "<LEADERBOARD_BEST_SCORE_ID>";
    public const string leaderboard_amateur_challenge = "<LEADERBOARD_AMATEUR_CHALLENGE_ID>";
    public const string achievement_advanced_drift_racing = "<ACHIEVEMENT_ADVANCED_DRIFT_RACING_ID>";
    public const string leaderboard_classic_master = "<LEADERBOARD_CLASSIC_MASTER_ID>";
}
