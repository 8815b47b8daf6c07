using UnityEngine;

/// <summary>
/// A fired blade: two arms grow from the drop point until each meets the board's edge, then the
/// board is cut along them. A ball touching a growing arm breaks the blade.
/// </summary>
public class Blade : MonoBehaviour
{
    // Clockwise, so Slicer turns a direction a quarter by adding 1.
    public enum Direction { Up, Right, Down, Left }

    // Units an arm grows in a second.
    private const float SPEED = 12f;

    private LineRenderer line;
    private Vector3 start, tipA, tipB;
    private Direction aDir, bDir;
    private bool aDone, bDone, growing;

    public void Fire(Vector3 start, Vector3 tipA, Vector3 tipB, Direction aDir, Direction bDir, Material material)
    {
        this.start = start;
        this.tipA = tipA;
        this.tipB = tipB;
        this.aDir = aDir;
        this.bDir = bDir;

        line = gameObject.AddComponent<LineRenderer>();
        line.material = material;
        line.positionCount = 3;
        growing = true;
    }

    void Update()
    {
        if (!growing)
            return;

        GameBoard board = GameController.Instance.board;

        if (!aDone)
            aDone = Grow(ref tipA, aDir, board);
        if (!bDone)
            bDone = Grow(ref tipB, bDir, board);

        line.SetPositions(new Vector3[] { tipA, start, tipB });

        foreach (BallController ball in board._balls)
        {
            if (ball.gameObject.activeSelf && (Touches(ball, tipA) || Touches(ball, tipB)))
            {
                growing = false;
                Destroy(gameObject);
                GameController.Instance.BladeEnded();

                if (!board.BallCollideWithBlade(ball.gameObject))
                    GameController.Instance.FinishGame("A ball hit the blade.");
                return;
            }
        }

        if (aDone && bDone)
        {
            growing = false;

            // The board takes the up or down arm's tip first, so an L turns at the drop point.
            if (aDir == Direction.Up || aDir == Direction.Down)
                board.Cut(tipA, tipB);
            else
                board.Cut(tipB, tipA);

            GameController.Instance.BladeEnded();
        }
    }

    // Moves the tip one frame on; true when it has stopped on the board's edge.
    bool Grow(ref Vector3 tip, Direction dir, GameBoard board)
    {
        Vector3 step = dir == Direction.Up ? new Vector3(0f, 1f) : dir == Direction.Right ? new Vector3(1f, 0f)
            : dir == Direction.Down ? new Vector3(0f, -1f) : new Vector3(-1f, 0f);
        Vector3 next = tip + step * (SPEED * Time.deltaTime);

        bool stopped = board._outline.isCollission(ref next, tip, dir);
        tip = next;
        return stopped;
    }

    // Whether the ball lies within its radius of the arm from the drop point to the tip.
    bool Touches(BallController ball, Vector3 tip)
    {
        Vector3 c = ball.transform.position;
        Vector3 nearest = new Vector3(Mathf.Clamp(c.x, Mathf.Min(start.x, tip.x), Mathf.Max(start.x, tip.x)),
            Mathf.Clamp(c.y, Mathf.Min(start.y, tip.y), Mathf.Max(start.y, tip.y)), c.z);
        return (c - nearest).magnitude < BallController.RADIUS;
    }
}
