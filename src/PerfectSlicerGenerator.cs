/*
 * Replaces the previous slicer with a fresh instance of the selected prefab at the generator's
 * origin and marks it as always rotatable.
 */
using UnityEngine;

public class PerfectSlicerGenerator : SlicerGenerator
{

    GameObject lastSlicer;
    
    public override void GenerateNext()
    {
        if(lastSlicer != null)
        {
            // Keeps only the latest generated slicer alive.
            Destroy(lastSlicer);
        }

        GameObject generated = Instantiate(SlicerPrefab);

        generated.transform.parent = this.transform;
        generated.transform.localPosition = Vector3.zero;

        Slicer slicer = generated.GetComponentInChildren<Slicer>();

        if(slicer != null)
        {
            slicer.AlwaysRotate();
        }

        this.lastSlicer = generated;
    }
}
