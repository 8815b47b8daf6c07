/*
 * Copies the configured sorting layer name and order onto this object's Renderer at Start and
 * again whenever Reset is called, doing nothing when there is no Renderer.
 */
using UnityEngine;

public class SortingLayer : MonoBehaviour {
	public string sortingLayer = string.Empty;
	public int  sortingOrder = 0;

    // Use this for initialization
    void Start () {
				Renderer renderer = GetComponent<Renderer>();
				if (renderer != null) {
						renderer.sortingLayerName = sortingLayer;
						renderer.sortingOrder = sortingOrder;
				}
		}

    public void Reset() {
	  Renderer renderer = GetComponent<Renderer>();
	  if (renderer != null) {
	    renderer.sortingLayerName = sortingLayer;
	    renderer.sortingOrder = sortingOrder;
	  }
	}
}
