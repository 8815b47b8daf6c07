using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a game: makes the board of the chosen mode, deals the slicers, ends and continues runs, and
/// hands the board's numbers to the top bar and the progress bar.
/// </summary>
public class GameController : MonoBehaviour
{
    private static GameController _instance;
    public static GameController Instance { get { return _instance; } }

    public bool canTouch;

    // Parent of the fired blades.
    public Transform rawObjectHolder;

    public Sprite ballImage;

    [SerializeField]
    private List<GameObject> slicerPrefabs;

    [SerializeField]
    private ProgressController progressBar;

    [SerializeField]
    private TopBarController topBar;

    public GameBoard board;
    public string gameOverReason;

    private SlicerGenerator generator;
    private float shownProgress;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        topBar.SetBallImage(ballImage);
    }

    void Update()
    {
        if (board == null)
            return;

        Helpers.currentScore = board.score;
        Helpers.currentLives = board.lives;
        Helpers.currentPerfects = board.perfects;

        if (board.progress != shownProgress)
        {
            shownProgress = board.progress;
            progressBar.SetProgress(shownProgress, true);
        }
    }

    /// <summary>
    /// Starts a run of the mode named "perfect", "twin" or "triplet".
    /// </summary>
    public void StartGame(string mode)
    {
        GameObject boardObject = new GameObject(mode);

        switch (mode)
        {
            case "perfect": boardObject.AddComponent<Perfect>(); break;
            case "twin": boardObject.AddComponent<Twin>(); break;
            case "triplet": boardObject.AddComponent<Triplet>(); break;
            default:
                Debug.Log("Unknown mode: " + mode);
                Destroy(boardObject);
                return;
        }

        // The old board is hidden at once, so it runs no more frames before it is destroyed.
        if (board != null)
        {
            board.gameObject.SetActive(false);
            Destroy(board.gameObject);
        }

        ClearBlades();
        Helpers.SetCurrentMode(mode);
        board = boardObject.GetComponent<GameBoard>();
        gameOverReason = null;
        canTouch = true;

        generator = board.GetSlicerGen();
        generator.SlicerPrefabs = slicerPrefabs;
        generator.Reset();
        generator.GenerateNext();
    }

    public void ClearBlades()
    {
        for (int i = 0; i < rawObjectHolder.childCount; i++)
        {
            Destroy(rawObjectHolder.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// A fired blade has cut or broken; the next token is dealt.
    /// </summary>
    public void BladeEnded()
    {
        generator.GenerateNext();
    }

    public bool CanPlaceBladeAt(Vector3 point)
    {
        return canTouch && board.geometry.IsInside(board.verts, point, false);
    }

    public void FinishGame(string reason)
    {
        canTouch = false;

        foreach (BallController ball in board._balls)
        {
            ball.StopMove();
        }

        gameOverReason = reason;
        Debug.Log("Game over: " + reason);

        TemplateHelpers.lastScore = board.score;
        RateController.Instance.Tick();
    }

    /// <summary>
    /// Lets a lost run go on.
    /// </summary>
    public void Continue()
    {
        if (gameOverReason == null)
            return;

        gameOverReason = null;
        board.reFill();
    }
}
