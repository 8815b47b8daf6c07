/*
 * Singleton panel asking the player to rate the app: Tick shows it when Helpers.ShouldShowRated
 * allows, Later defers, and Rate opens the store page for Android or iPhone and marks the app
 * rated.
 */
using UnityEngine;

public class RateController : MonoBehaviour
{

    private static RateController _instance;
    public static RateController Instance { get { return _instance; } }

    [SerializeField]
    private GameObject panel;

    private void Awake()
    {
        // Set in Awake, before any Start runs; a later instance overwrites it.
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        panel.SetActive(false);
    }

    
    public void Later()
    {
        Helpers.RateLater();
        panel.SetActive(false);
    }

    public void Rate()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/app/scale-slicer-vs-ball/idYOUR_APP_ID?ls=1&mt=8");
        }

        // Marked rated on every platform, even when no store page was opened.
        Helpers.SetRated();
        panel.SetActive(false);
    }

    public void Tick()
    {
        bool rateAllow = Helpers.ShouldShowRated();
        panel.SetActive(rateAllow);
    }

}
