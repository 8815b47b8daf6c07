/*
 * Drives a filled UI Image as a progress bar, either jumping to a value or animating toward it so
 * the change takes duration seconds. A particle effect tracks the fill edge every frame and is
 * shown only while an animated decrease runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressController : MonoBehaviour
{
    [SerializeField]
    private Image img;

    [SerializeField]
    private float duration = 1f;

    [SerializeField]
    private ParticleSystem effect;

    private float speed;
    private Transform _transform;
    private float progress;
    private bool isAnim;

    private Vector2 size;

    // Use this for initialization
    void Start()
    {
        RectTransform rT = GetComponent<RectTransform>();
        // Rect size divided by 100 gives the bar width used to place the effect along the fill
        // edge.
        this.size = rT.rect.size / 100f;

        effect.gameObject.SetActive(false);
        _transform = transform;
    }

    public void SetColor(Color c)
    {
        img.color = c;
        this.effect.startColor = c;
    }

    public void SetProgress(float p, bool animated = false)
    {
        if (p > 1f) p = 1f;
        if (p < 0f) p = 0f;

        // The effect appears only when an animated update lowers the target, compared against the
        // previous target rather than the current fill.
        if(p < progress && animated)
        {
            effect.gameObject.SetActive(true);
        }
        else
        {
            effect.gameObject.SetActive(false);
        }


        progress = p;

        if (animated)
        {
            // Speed is set so the whole distance takes duration seconds; e.g. fill 0.2 to 0.8 with
            // duration 1 moves 0.6 per second.
            isAnim = true;
            //compare diff
            speed = Mathf.Abs(p - img.fillAmount) / this.duration;
        }
        else
        {
            img.fillAmount = p;
        }
    }

    public Vector2 effectPosition()
    {
        Vector2 p = _transform.position;
        // Fill edge: left end of the bar plus fillAmount of its width.
        p.x = p.x - size.x / 2f + img.fillAmount * size.x;
        return p;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 p = _transform.position;
        p.x += -(size.x) / 2f + size.x * img.fillAmount;
        p.y = _transform.position.y + size.y / 2f;
        effect.transform.position = p;


        if (isAnim == false)
            return;

        int dir = progress >= img.fillAmount ? 1 : -1;

        float offset = dir;
        offset *= Time.deltaTime * speed;

        img.fillAmount += offset;

        // Stops once the fill reaches or passes the target in its direction of travel, then snaps
        // exactly onto it.
        if (img.fillAmount >= progress && dir == 1 || img.fillAmount <= progress && dir == -1)
        {
            isAnim = false;

            effect.gameObject.SetActive(false);
            img.fillAmount = progress;
        }
    }

}
