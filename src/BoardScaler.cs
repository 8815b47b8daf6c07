using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grows the board after a level, and its balls with it, until it fills the starting square again.
/// </summary>
public class BoardScaler : MonoBehaviour
{
    private const float DURATION = 0.5f;

    private GameBoard board;
    private List<Vector3> fromVerts, toVerts, fromBalls, toBalls;
    private float elapsed;
    private bool scaling;

    void Awake()
    {
        board = GetComponent<GameBoard>();
    }

    /// <summary>
    /// Starts growing the polygon about its bounding box's centre, moved to the board's centre, until
    /// the box just fits the board's square; returns how many units the box's wider side grows.
    /// </summary>
    public float ScaleUp(List<Vector3> verts)
    {
        Rect box = board.geometry.BoundingBox(verts);
        Vector2 screen = board.ScreenSize;
        float side = Mathf.Min(screen.y * 0.56f, screen.x * 0.95f);
        float wider = Mathf.Max(box.width, box.height);

        fromVerts = verts;
        toVerts = Grow(verts, box.center, side / wider);
        fromBalls = new List<Vector3>();

        foreach (BallController ball in board._balls)
        {
            fromBalls.Add(ball.transform.localPosition);
        }

        toBalls = Grow(fromBalls, box.center, side / wider);
        elapsed = 0f;
        scaling = true;

        return side - wider;
    }

    List<Vector3> Grow(List<Vector3> points, Vector2 centre, float factor)
    {
        List<Vector3> grown = new List<Vector3>();

        foreach (Vector3 p in points)
        {
            grown.Add(new Vector3((p.x - centre.x) * factor, (p.y - centre.y) * factor, p.z));
        }

        return grown;
    }

    void Update()
    {
        if (!scaling)
            return;

        elapsed += Time.deltaTime;
        float t = elapsed / DURATION;

        List<Vector3> verts = new List<Vector3>();

        for (int i = 0; i < toVerts.Count; i++)
        {
            verts.Add(Vector3.Lerp(fromVerts[i], toVerts[i], t));
        }

        for (int i = 0; i < toBalls.Count; i++)
        {
            board._balls[i].transform.localPosition = Vector3.Lerp(fromBalls[i], toBalls[i], t);
        }

        board.verts = verts;

        if (t >= 1f)
        {
            scaling = false;
            board.verts = toVerts;
            board.BoardScaled();
        }
    }
}
