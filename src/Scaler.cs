/*
 * Stretches a sprite to exactly cover the main orthographic camera's view once at Start, scaling
 * each axis independently.
 */
using UnityEngine;

public class Scaler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Resetting scale first makes bounds report the unscaled sprite size; e.g. a 2-unit-tall
        // sprite with orthographicSize 5 gets y scale 10 / 2 = 5.
        transform.localScale = new Vector2(1f, 1f);

        Vector2 spriteSize = GetComponent<SpriteRenderer>().bounds.size;
        Vector2 cameraSize = Vector2.zero;

        cameraSize.y = Camera.main.orthographicSize * 2f;
        cameraSize.x = Camera.main.aspect * cameraSize.y;

        Vector2 scale = new Vector2(cameraSize.x / spriteSize.x, cameraSize.y / spriteSize.y);

        transform.localScale = scale;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
