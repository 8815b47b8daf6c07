/*
 * Shows one view at a time: Clicked hides all views and re-enables all buttons, then shows the
 * chosen view and disables its button. Start selects index 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabController : MonoBehaviour
{

	[SerializeField]
	List<Button> buttons;
	[SerializeField]
	List<GameObject> views;
	// Use this for initialization
	void Start()
	{
		Clicked(0);
	}

	public void Clicked(int index)
	{
		foreach (var v in views)
		{
			v.SetActive(false);
		}

		foreach (var b in buttons)
		{
			b.interactable = true;
		}

		if (index >= 0 && index < views.Count)
		{
			views[index].SetActive(true);
			buttons[index].interactable = false;
		}
	}
}
