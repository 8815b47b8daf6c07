using UnityEngine;

/// <summary>
/// The running game's numbers for the top bar, and the player's saved choices: the mode, the
/// slicers and the rate prompt.
/// </summary>
public static class Helpers
{
    private const string MODE_KEY = "MODE";
    private const string SELECTED_SLICER_KEY = "SELECTED_SLICER";
    private const string UNLOCKED_KEY = "UNLOCKED_";
    private const string RATE_RUNS_KEY = "RATE_RUNS";
    private const string RATED_KEY = "RATED";

    // Runs that end before the rate prompt shows.
    private const int RUNS_BEFORE_RATE = 3;

    public static int currentScore;
    public static int currentLives;
    public static int currentPerfects;

    public static string GetCurrentMode()
    {
        return PlayerPrefs.GetString(MODE_KEY);
    }

    public static void SetCurrentMode(string mode)
    {
        PlayerPrefs.SetString(MODE_KEY, mode);
    }

    public static string GetSelectedSlicerID()
    {
        return PlayerPrefs.GetString(SELECTED_SLICER_KEY);
    }

    public static void SetSelectedSlicerID(string id)
    {
        PlayerPrefs.SetString(SELECTED_SLICER_KEY, id);
    }

    public static bool isItemUnlocked(string id)
    {
        return PlayerPrefs.GetInt(UNLOCKED_KEY + id, 0) == 1;
    }

    public static void UnlockItem(string id)
    {
        PlayerPrefs.SetInt(UNLOCKED_KEY + id, 1);
    }

    /// <summary>
    /// Counts the run that just ended; true once three have ended since the start or the last
    /// "later", and never after "rate".
    /// </summary>
    public static bool ShouldShowRated()
    {
        if (PlayerPrefs.GetInt(RATED_KEY, 0) == 1)
            return false;

        int runs = PlayerPrefs.GetInt(RATE_RUNS_KEY, 0) + 1;
        PlayerPrefs.SetInt(RATE_RUNS_KEY, runs);

        return runs >= RUNS_BEFORE_RATE;
    }

    public static void RateLater()
    {
        PlayerPrefs.SetInt(RATE_RUNS_KEY, 0);
    }

    public static void SetRated()
    {
        PlayerPrefs.SetInt(RATED_KEY, 1);
    }
}
