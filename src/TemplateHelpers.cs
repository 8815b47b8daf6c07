/*
 * Holds page ID constants and static helpers that keep high scores, coins and the sound setting in
 * PlayerPrefs. High scores are stored per game mode, and assigning lastScore raises the current
 * mode's record when it is beaten.
 */
using UnityEngine;

public class TemplateHelpers
{

    public const int HOME_PAGE_ID = 0;
    public const int PLAY_PAGE_ID = 1;
    public const int MODE_PAGE_ID = 2;
    public const int SHOP_PAGE_ID = 3;
    public const int GAME_END_PAGE_ID = 4;
    public const int IAP_PAGE_ID = 5;
	

    #region UDS STORE VARS

    private const string HIGH_SCORE_KEY = "HIGH_SCORE";
    private const string COINS_KEY = "COINS";
    private const string SOUND_KEY = "SOUND";

    #endregion

    #region APP INFO
    public const string IOS_LINK = "https://itunes.apple.com/us/app/scale-slicer-vs-ball/idYOUR_APP_STORE_ID?ls=1&mt=8";
	public const string ANDROID_LINK = "https://play.google.com/store/apps/details?id=com.galtazo.scale";
	#endregion

	private static int _lastScore;


    #region UDS STORE FUNCTIONS

    /// <summary>
    /// Only a strictly higher score overwrites the current mode's record; ties and lower scores
    /// leave it unchanged.
    /// </summary>
    public static int lastScore
	{
		get
		{
			return _lastScore;
		}
		set
		{
			_lastScore = value;
			if (value > GetHighScore())
			{
				SetHighScore(value);
			}
		}
	}


	public static int GetHighScore(string mode)
    {
        // The mode is appended to the key, so a mode string twin reads HIGH_SCOREtwin; an unset
        // key yields 0.
        return PlayerPrefs.GetInt(TemplateHelpers.HIGH_SCORE_KEY + mode, 0);
    }

    public static int GetHighScore()
	{
		return GetHighScore(Helpers.GetCurrentMode());
	}

	private static void SetHighScore(int hs)
	{
        PlayerPrefs.SetInt(TemplateHelpers.HIGH_SCORE_KEY + Helpers.GetCurrentMode(), hs);
    }

	public static int GetCoins()
	{
		return PlayerPrefs.GetInt(COINS_KEY, 0);
	}

	private static void AddCoins(int coins)
	{
		PlayerPrefs.SetInt(COINS_KEY, coins + GetCoins());
	}

	public static void ItemPurchased(int coins)
	{
		// Spends coins by adding the negated price: 120 coins and a price of 50 leave 70.
		AddCoins(-coins);
	}

	public static void CoinsPurchased(int coins)
	{
		AddCoins(coins);
	}

	public static bool isSoundOn()
	{
		// Defaults to 1, so sound is on until set; any stored value other than 1 reads as off.
		int value = PlayerPrefs.GetInt(SOUND_KEY, 1);

		return value == 1;
	}

	public static void SetSoundState(bool isOn)
	{
		int value = (isOn == false) ? 0 : 1;
		PlayerPrefs.SetInt(SOUND_KEY, value);
	}

    #endregion


}
