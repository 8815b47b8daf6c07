/// <summary>
/// Holds the leaderboard ID strings as compile-time constants, one per scoring category, so callers
/// name each board by field rather than by literal.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_perfect = "YOUR_LEADERBOARD_PERFECT_ID";
	public const string leaderboard_arcade = "YOUR_LEADERBOARD_ARCADE_ID";
	public const string leaderboard_any_one = "YOUR_LEADERBOARD_ANY_ONE_ID";

	public const string leaderboard_organic = "YOUR_LEADERBOARD_ORGANIC_ID";
	public const string leaderboard_twin = "YOUR_LEADERBOARD_TWIN_ID";
	public const string leaderboard_triplet = "YOUR_LEADERBOARD_TRIPLET_ID";
}
