using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one page at a time; the pages are listed in the order of Pages.
/// </summary>
public class PageTransition : MonoBehaviour
{
    public enum Pages { MainMenu, Shop, Purchase }

    private static PageTransition _instance;
    public static PageTransition Instance { get { return _instance; } }

    [SerializeField]
    private List<GameObject> pages;

    public Pages current { get; private set; }

    void Awake()
    {
        _instance = this;
    }

    public void TransitTo(Pages page)
    {
        pages[(int)current].SetActive(false);
        pages[(int)page].SetActive(true);
        current = page;

        PageController controller = pages[(int)page].GetComponent<PageController>();

        if (controller != null)
        {
            controller.Load();
        }
    }
}
