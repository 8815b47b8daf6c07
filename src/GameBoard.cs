using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game modes: the board polygon with its fill and outline, the balls, and the level's
/// end from the last cut to the flush.
/// </summary>
public abstract class GameBoard : MonoBehaviour
{
    // How long the cut-away piece shows as particles; a finished level is flushed after it.
    public const float EFFECT_TIME = 0.5f;

    // Spacing of the particles over a cut-away piece.
    private const float PARTICLE_STEP = 0.25f;

    public List<BallController> _balls;
    public Transform _transform;
    public FillPolygon _fill;
    public FillPolygon _backAlpha;
    public StrokePolygon _outline;
    public BoardScaler _scaler;
    public Cutter cutter;
    public Geometry geometry;

    public float progress;
    public int lives;
    public int perfects;
    public int score;

    private List<Vector3> _verts;
    private bool flushPending;
    private float flushTimer;

    public abstract string ModeName { get; }

    /// <summary>
    /// The camera's view in world units.
    /// </summary>
    public Vector2 ScreenSize
    {
        get
        {
            float height = Camera.main.orthographicSize * 2f;
            return new Vector2(height * Camera.main.aspect, height);
        }
    }

    /// <summary>
    /// The board polygon; setting it redraws the outline and the fill.
    /// </summary>
    public List<Vector3> verts
    {
        get
        {
            return _verts;
        }

        set
        {
            _verts = value;

            _outline.vertices = value;
            _fill.vertices = value;
            _fill.Draw(true);
        }
    }

    void Awake()
    {
        _transform = transform;
    }

    void Start()
    {
        SetupObjects();
        SetupGame();
    }

    void Update()
    {
        if (!flushPending)
            return;

        flushTimer -= Time.deltaTime;

        if (flushTimer <= 0f)
        {
            flushPending = false;
            GameController.Instance.ClearBlades();
            Flushed();
        }
    }

    protected virtual void SetupObjects()
    {
        _backAlpha = CreateChild("backAlpha").AddComponent<FillPolygon>();
        _fill = CreateChild("fill").AddComponent<FillPolygon>();
        _outline = CreateChild("outline").AddComponent<StrokePolygon>();
        _scaler = gameObject.AddComponent<BoardScaler>();
        cutter = new Cutter();
        geometry = new Geometry();
    }

    protected abstract void SetupGame();

    protected abstract void UpdateProgress();

    public abstract SlicerGenerator GetSlicerGen();

    public virtual void Cut(Vector3 cut1, Vector3 cut2)
    {
    }

    public virtual void Flushed()
    {
    }

    public virtual void BoardScaled()
    {
        _backAlpha.vertices = verts;
        _backAlpha.Draw(true);
    }

    public virtual bool BallCollideWithBlade(GameObject ball)
    {
        return true;
    }

    /// <summary>
    /// Brings hidden balls back and lets the player touch again.
    /// </summary>
    public virtual void reFill()
    {
        foreach (BallController ball in _balls)
        {
            ball.gameObject.SetActive(true);
        }

        GameController.Instance.canTouch = true;
    }

    public BallController CreateBall(string name)
    {
        GameObject ball = CreateChild(name);
        ball.AddComponent<SpriteRenderer>().sprite = GameController.Instance.ballImage;
        return ball.AddComponent<BallController>();
    }

    public void HideBall(GameObject ball)
    {
        ball.GetComponent<BallController>().StopMove();
        ball.SetActive(false);
    }

    /// <summary>
    /// Shows the piece as particles on a grid over the bounds, for a short time.
    /// </summary>
    public void ParticleEffect(List<Vector3> piece, Rect bounds)
    {
        ParticleSystem effect = CreateChild("particles").AddComponent<ParticleSystem>();

        for (float x = bounds.x; x <= bounds.xMax; x += PARTICLE_STEP)
        {
            for (float y = bounds.y; y <= bounds.yMax; y += PARTICLE_STEP)
            {
                if (geometry.IsInside(piece, new Vector3(x, y), true))
                    effect.Emit(1);
            }
        }

        Destroy(effect.gameObject, EFFECT_TIME);
    }

    /// <summary>
    /// Locks touch; once the cut-away piece has shown, the fired blades go and Flushed is called.
    /// </summary>
    public void LevelDone()
    {
        GameController.Instance.canTouch = false;
        flushPending = true;
        flushTimer = EFFECT_TIME;
    }

    GameObject CreateChild(string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = _transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }
}
