/// <summary>
/// Holds the achievement and leaderboard ID constants that are passed to the Social and Play Games
/// calls. UINoDestroy posts to leaderboard_best_rank and leaderboard_best_run, and GetLBData loads
/// those boards.
/// </summary>
public static class GPGSIds
{
    public const string achievement_diamond_run = "ACHIEVEMENT_DIAMOND_RUN_ID";
    public const string achievement_diamond_journeyer = "ACHIEVEMENT_DIAMOND_JOURNEYER_ID";
    public const string achievement_golden_journeyer = "ACHIEVEMENT_GOLDEN_JOURNEYER_ID";
    public const string leaderboard_best_rank = "LEADERBOARD_BEST_RANK_ID";
    public const string achievement_challenger = "ACHIEVEMENT_CHALLENGER_ID";
    public const string leaderboard_best_run = "LEADERBOARD_BEST_RUN_ID";
    public const string achievement_home_run = "ACHIEVEMENT_HOME_RUN_ID";
    public const string achievement_scorer = "ACHIEVEMENT_SCORER_ID";
    public const string achievement_purifier = "ACHIEVEMENT_PURIFIER_ID";
    public const string achievement_cleaner = "ACHIEVEMENT_CLEANER_ID";
    public const string achievement_feral_cleaner = "ACHIEVEMENT_FERAL_CLEANER_ID";
    public const string achievement_treasure_hunter = "ACHIEVEMENT_TREASURE_HUNTER_ID";
    public const string achievement_legend = "ACHIEVEMENT_LEGEND_ID";
    public const string achievement_lucker = "ACHIEVEMENT_LUCKER_ID";
    public const string achievement_fortune = "ACHIEVEMENT_FORTUNE_ID";
    public const string achievement_mythic = "ACHIEVEMENT_MYTHIC_ID";
}
