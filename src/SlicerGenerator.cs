/*
 * Base spawner for slicers: Reset picks the prefab whose Slicer UniqueId matches the saved
 * selection, and subclasses override GenerateNext to instantiate it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlicerGenerator : MonoBehaviour
{
    public List<GameObject> SlicerPrefabs;

    protected GameObject SlicerPrefab;
    // Use this for initialization
    void Start()
    {
        // Places the generator 4.1 units below its parent's origin.
        transform.localPosition = new Vector2(0, -4.1f);
    }

    public void Reset()
    {
        this.SlicerPrefab = GetSelectedSlicer();
    }

    public virtual void GenerateNext()
    {
        
    }

    GameObject GetSelectedSlicer()
    {
        string id = Helpers.GetSelectedSlicerID();

        foreach(GameObject slicer in SlicerPrefabs)
        {
            if(slicer.GetComponentInChildren<Slicer>().UniqueId == id)
            {
                return slicer;
            }
        }

        // Falls back to the first prefab when no id matches, so the list must not be empty and
        // each prefab needs a Slicer among its children.
        return SlicerPrefabs[0];
    }
}
