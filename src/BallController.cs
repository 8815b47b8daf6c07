using UnityEngine;

/// <summary>
/// A ball moving on a diagonal and bouncing off the board's edges, which are all horizontal or
/// vertical.
/// </summary>
public class BallController : MonoBehaviour
{
    public const float RADIUS = 0.2f;

    private const float SHRINK_TIME = 0.3f;

    private GameBoard board;
    private Transform _transform;
    private Vector3 velocity;
    private bool shrinking;

    void Awake()
    {
        _transform = transform;
        board = GetComponentInParent<GameBoard>();
    }

    /// <summary>
    /// Moves on a random diagonal at speed units a second.
    /// </summary>
    public void BeginMove(float speed)
    {
        velocity = new Vector3(Random.Range(0, 2) * 2 - 1, Random.Range(0, 2) * 2 - 1).normalized * speed;
    }

    public void StopMove()
    {
        velocity = Vector3.zero;
    }

    public void DestroySweet()
    {
        StopMove();
        shrinking = true;
        Destroy(gameObject, SHRINK_TIME);
    }

    void Update()
    {
        if (shrinking)
        {
            _transform.localScale = Vector3.Lerp(_transform.localScale, Vector3.zero, Time.deltaTime * 10f);
        }

        // Each axis moves on its own and turns back where the ball would leave the board.
        Vector3 step = velocity * Time.deltaTime;
        Vector3 p = _transform.localPosition;

        if (Fits(new Vector3(p.x + step.x, p.y, p.z)))
            p.x += step.x;
        else
            velocity.x = -velocity.x;

        if (Fits(new Vector3(p.x, p.y + step.y, p.z)))
            p.y += step.y;
        else
            velocity.y = -velocity.y;

        _transform.localPosition = p;
    }

    // The ball fits where the four corners of its square lie inside the board or on its edge.
    bool Fits(Vector3 centre)
    {
        for (int i = 0; i < 4; i++)
        {
            Vector3 corner = new Vector3(centre.x + (i % 2 == 0 ? -RADIUS : RADIUS), centre.y + (i < 2 ? -RADIUS : RADIUS));

            if (!board.geometry.IsInside(board.verts, corner, true))
                return false;
        }

        return true;
    }
}
