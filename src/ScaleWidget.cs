/*
 * Sizes and positions a UI element relative to the screen. UpdateTranform scales the rect to a
 * fraction of the screen plus a size offset, optionally keeping its aspect, then anchors it to
 * screen edges starting from the camera's screen point and adds pixel and fractional offsets. It
 * runs once in Start, or every frame when m_scaleOnce is false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScaleWidget : MonoBehaviour
{
    /// <summary>
    /// When false, Update recomputes the layout each frame.
    /// </summary>
    [SerializeField]
    private Boolean m_scaleOnce = true;

    private RectTransform _rect;

    private Transform _transform;

    private Transform _cameraTransform;

    private float _pixelsPerUnit;

    [SerializeField]
    private Boolean m_isLeft;

    [SerializeField]
    private Boolean m_isRight;

    [SerializeField]
    private Boolean m_isBottom;

    [SerializeField]
    private Boolean m_isTop;

    [SerializeField]
    private Vector2 m_position;

    [SerializeField]
    private Vector2 m_positionOffset;

    [SerializeField]
    private Vector2 m_sizeOffset;

    [SerializeField]
    private Boolean m_scaleHeight;

    [SerializeField]
    private Boolean m_scaleWidth;

    [SerializeField]
    private Boolean m_fitAspect;

    [SerializeField]
    private Vector2 m_scalePercent;


    private void Awake()
    {
        this._transform = transform;

        this._cameraTransform = Camera.main.transform;

        this._rect = GetComponent<RectTransform>();
    }

    private void Start()
    {
        this._pixelsPerUnit = GetComponentInParent<CanvasScaler>().referencePixelsPerUnit;

        UpdateTranform();
    }

    private Vector2 ScreenToWorld(Vector2 v)
    {
        v.x /= this._pixelsPerUnit;
        v.y /= this._pixelsPerUnit;

        return v;
    }

    private void UpdateTranform()
    {
        Vector2 screen = new Vector2(Screen.width, Screen.height);

        Vector2 original = this._transform.localScale;

        // Scale is reset to 1 so rect width and height are measured unscaled; the previous value
        // is kept for axes that are not scaled.
        this._transform.localScale = new Vector2(1, 1);

        Vector2 me = new Vector2(this._rect.rect.width, this._rect.rect.height);

        Vector2 target = screen;

        target.x *= this.m_scalePercent.x;
        target.y *= this.m_scalePercent.y;

        target += this.m_sizeOffset;

        // Per-axis factor mapping the rect onto the target; e.g. a 1080 screen width × 0.5 = 540
        // over a 270-wide rect gives 2.
        Vector2 scale = new Vector2(target.x / me.x, target.y / me.y);

        if (this.m_fitAspect)
        {
            // With both axes allowed the smaller factor wins, so the element fits inside the
            // target undistorted; with one axis, that axis sets both; with neither, the original
            // scale is restored.
            if (this.m_scaleWidth && this.m_scaleHeight)
            {
                if (scale.x < scale.y)
                {
                    scale.y = scale.x;
                }
                else
                {
                    scale.x = scale.y;
                }
            }
            else if (this.m_scaleWidth)
            {
                scale.y = scale.x;
            }
            else if (this.m_scaleHeight)
            {
                scale.x = scale.y;
            }
            else
            {
                scale = original;
            }
        }
        else
        {
            // Without aspect fitting, any axis not flagged keeps its previous scale.
            if (!this.m_scaleWidth)
            {
                scale.x = original.x;
            }

            if (!this.m_scaleHeight)
            {
                scale.y = original.y;
            }
        }

        this._transform.localScale = scale;

        // Scaled size, used to pull edge-anchored elements fully inside the screen.
        me = new Vector2(this._rect.rect.width * scale.x, this._rect.rect.height * scale.y);

        Vector2 pos = this._cameraTransform.position;
        // Starts from the camera's own position projected to the screen, which is the screen
        // center, so half-screen shifts reach the edges.
        pos = Camera.main.WorldToScreenPoint(pos);

        // Setting both or neither flag of a pair leaves that axis centered; e.g. left only puts
        // the center half the element's width in from the left edge.
        if (this.m_isLeft && !this.m_isRight)
        {
            pos.x -= screen.x / 2;
            pos.x += me.x / 2;
        }

        if (this.m_isRight && !this.m_isLeft)
        {
            pos.x += screen.x / 2;
            pos.x -= me.x / 2;
        }

        if (this.m_isBottom && !this.m_isTop)
        {
            pos.y -= screen.y / 2;
            pos.y += me.y / 2;
        }

        if (this.m_isTop && !this.m_isBottom)
        {
            pos.y += screen.y / 2;
            pos.y -= me.y / 2;
        }

        pos += this.m_positionOffset;

        // m_position is a fraction of the screen size, added after the pixel offset.
        pos.x += this.m_position.x * screen.x;
        pos.y += this.m_position.y * screen.y;

        this._transform.position = pos;
    }

    private void Update()
    {
        if (!this.m_scaleOnce)
        {
            UpdateTranform();
        }
    }


}
