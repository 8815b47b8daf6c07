/*
 * A shop cell for one slicer prefab: it shows the cost and a locked background until the slicer is
 * unlocked, then the slicer image, tinted when it is the selected one. Clicking an unlocked cell
 * selects it; clicking a locked one buys it if coins suffice, refreshes the shop's coin label and
 * then selects it. State is refreshed every frame so each cell follows selection changes made by
 * others.
 */
using UnityEngine.UI;
using UnityEngine;

public class SlicerPurchase : MonoBehaviour {

    [SerializeField]
    private GameObject SlicerPrefab;

    [SerializeField]
    private Sprite LockedBack;
    [SerializeField]
    private Sprite UnLockedBack;

    [SerializeField]
    private Image backImage;
    [SerializeField]
    private Image slicerImage;

    [SerializeField]
    private Text Cost;

    [SerializeField]
    private Image coinImage;

    private Color selectedColor;

    private Slicer slicer;

	// Use this for initialization
	void Start () {
        this.selectedColor = new Color(0, 255, 255);

        // Cost and id are read from the Slicer inside the prefab asset, without instantiating it.
        slicer = SlicerPrefab.GetComponentInChildren<Slicer>();

        this.Cost.text = slicer.Cost.ToString();
        slicerImage.sprite = slicer.SlicerImage;

        UpdateState();
	}

    void UpdateState()
    {
        if (Helpers.isItemUnlocked(slicer.UniqueId))
        {
            backImage.sprite = UnLockedBack;
            coinImage.gameObject.SetActive(false);
            Cost.gameObject.SetActive(false);
            slicerImage.gameObject.SetActive(true);

            //selected
            if(Helpers.GetSelectedSlicerID() == slicer.UniqueId)
            {
                backImage.color = this.selectedColor;
            }
            else
            {
                backImage.color = Color.white;
            }
        }
        else
        {
            backImage.sprite = LockedBack;
            backImage.color = Color.white;
            coinImage.gameObject.SetActive(true);
            Cost.gameObject.SetActive(true);
            slicerImage.gameObject.SetActive(false);
        }
    }

	public void Clicked()
    {
        if(Helpers.isItemUnlocked(slicer.UniqueId))
        {
            Helpers.SetSelectedSlicerID(slicer.UniqueId);
        }
        else
        {
            int currentCoins = TemplateHelpers.GetCoins();

            // Buying needs cost at most the coin count, e.g. 50 coins buys a 50-cost slicer; with
            // too few coins nothing happens.
            if (slicer.Cost <= currentCoins)
            {
                TemplateHelpers.ItemPurchased(slicer.Cost);
                Helpers.UnlockItem(slicer.UniqueId);

                ShopController.Instance.UpdateCoinsText();

                // Calling again after unlocking takes the unlocked branch and selects the new
                // slicer.
                Clicked();
            }
        }
    }

    public void Update()
    {
        UpdateState();
    }
}
