using UnityEngine;

/// <summary>
/// Deals each new slicer at the generator, leaving its own random choice of whether it may rotate.
/// </summary>
public class ArcadeSlicerGenerator : SlicerGenerator
{
    public override void GenerateNext()
    {
        GameObject generated = Instantiate(SlicerPrefab);

        generated.transform.parent = this.transform;
        generated.transform.localPosition = Vector3.zero;
    }
}
