using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lights the first Helpers.currentLives cells with the lit image and shows the rest off.
/// </summary>
public class LivesController : MonoBehaviour
{
    [SerializeField]
    private List<Image> livesCells;

    [SerializeField]
    private Sprite onImage;

    [SerializeField]
    private Sprite offImage;

    public void UpdateLives()
    {
        for (int i = 0; i < livesCells.Count; i++)
        {
            livesCells[i].sprite = i < Helpers.currentLives ? onImage : offImage;
        }
    }

    public void SetOnImage(Sprite sprite)
    {
        onImage = sprite;
    }
}
