/*
 * Shows the count in Helpers.currentPerfects as a row of on/off Animator cells, tinting each
 * cell's Image with onColor or offColor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerfectController : MonoBehaviour
{

    [SerializeField]
    private List<Animator> perfectsCells;

    [SerializeField]
    private Color onColor;

    [SerializeField]
    private Color offColor;

    float lastDiff;

    // Use this for initialization
    void Start()
    {

    }


    public void UpdatePerfects()
    {
        int i = 0;

        // The first currentPerfects cells switch on, capped at the list size, and the rest switch
        // off; e.g. 2 of 5 lights cells 0 and 1.
        while (i < Helpers.currentPerfects && i < perfectsCells.Count)
        {
            Switch(true, perfectsCells[i]);
            ++i;
        }

        while (i < perfectsCells.Count)
        {
            Switch(false, perfectsCells[i]);
            ++i;
        }

    }

    bool GetState(Animator anim)
    {
        return anim.GetBool("State");
    }

    void Switch(bool state, Animator anim)
    {
        bool iState = GetState(anim);

        // A cell is only touched when its state changes or it has not yet been started, so
        // repeated calls do not retrigger its animation.
        if (iState != state || anim.GetBool("Start") == false)
        {
            anim.SetBool("State", state);
            anim.SetBool("Start", true);

            Image image = anim.gameObject.GetComponent<Image>();

            if(image != null)
            {
                image.color = state ? onColor : offColor;
            }
        }
    }
}
