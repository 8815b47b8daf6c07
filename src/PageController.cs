using UnityEngine;

/// <summary>
/// Base of a page that PageTransition opens; the back key calls Back while the page is open.
/// </summary>
public class PageController : MonoBehaviour
{
    protected virtual void ScreenStartLoading()
    {
    }

    protected virtual void ScreenDidLoad()
    {
    }

    protected virtual void Back()
    {
    }

    public void Load()
    {
        ScreenStartLoading();
        ScreenDidLoad();
    }

    // Update runs only while the page is shown, so only the open page takes the back key.
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }
}
