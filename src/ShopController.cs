/*
 * Shop page that publishes itself as Instance when it starts loading, shows the player's coin
 * count and navigates to the main menu or the purchase page.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : PageController {

    [SerializeField]
    private Text coinsLabel;

    private static ShopController _instance;

	public static ShopController Instance { get { return _instance; } }

    protected override void ScreenStartLoading()
    {
        base.ScreenStartLoading();
        Debug.Log("Shop Screen Loading");

        // Assigned here rather than in Awake, so Instance stays null until this page starts
        // loading; SlicerPurchase uses it to refresh the coin label after a purchase.
        _instance = this;

        UpdateCoinsText();
    }

    protected override void ScreenDidLoad()
    {
        base.ScreenDidLoad();
        Debug.Log("Shop Screen Loaded");
    }

    public void UpdateCoinsText()
    {
        coinsLabel.text = TemplateHelpers.GetCoins().ToString();
    }

    public void BackClicked()
    {
        PageTransition.Instance.TransitTo(PageTransition.Pages.MainMenu);
    }

    public void GetClicked()
    {
        PageTransition.Instance.TransitTo(PageTransition.Pages.Purchase);
    }

    protected override void Back()
    {
        base.Back();
        // The back action goes through the same transition as the back button.
        BackClicked();
    }
}
