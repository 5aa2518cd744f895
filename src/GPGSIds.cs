/// <summary>
/// Seven string constants, five named achievement and two leaderboard; being const, their values
/// are compiled into each caller, so changing one needs callers rebuilt.
/// </summary>
public static class GPGSIds
{
    public const string achievement_achievement_5 = "ACHIEVEMENT_5_ID";
    public const string leaderboard_best_score_mini_ugly = "LEADERBOARD_BEST_SCORE_MINI_ID";
    public const string leaderboard_best_score = "LEADERBOARD_BEST_SCORE_ID";
    public const string achievement_achievement_1 = "ACHIEVEMENT_1_ID";
    public const string achievement_achievement_2 = "ACHIEVEMENT_2_ID";
    public const string achievement_achievement_3 = "ACHIEVEMENT_3_ID";
    public const string achievement_achievement_4 = "ACHIEVEMENT_4_ID";
}
