/*
 * Runs a one-ball mode in which each cut must remove at least half of the board's area at level
 * start, or the run ends. SetupGame builds a square board and starts the ball. Cut keeps the piece
 * containing the ball and calls UpdateProgress, which sets gameEnd when less than half was
 * removed. Flushed then either finishes the game or calls LoadNextlevel, which scales the board
 * up, raises ball speed and blocks touch until BoardScaled restarts the ball and resets the area
 * baseline. A blade hitting the ball costs the single life.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Perfect : GameBoard {

    /// <summary>
    /// Carried across levels; SetupGame resets it to 3 and LoadNextlevel keeps it within 3 to 10.
    /// </summary>
    private float ballSpeed = 2f;
    private int myStartingLives = 1;
    private int levelCuts = 0;
    private float areaAtlevelStart;
    private bool gameEnd = false;

    public override string ModeName
    {
        get
        {
            return "perfect";
        }
    }

    protected override void SetupGame()
    {
        _balls[0].transform.localPosition = Vector3.zero;

        ballSpeed = 3;

        _balls[0].BeginMove(ballSpeed);

        // Both sides take the smaller of 56% of screen height and 95% of screen width, giving a
        // square board; e.g. a 6-wide, 10-tall screen gives 5.6 vs 5.7, so both become 5.6.
        float boardHeight = ScreenSize.y * 0.56f;
        float boardWidth = ScreenSize.x * 0.95f;

        if (boardHeight < boardWidth)
        {
            boardWidth = boardHeight;
        }
        else if (boardWidth < boardHeight)
        {
            boardHeight = boardWidth;
        }

        verts = new List<Vector3>(new Vector3[]
            {
                new Vector3(-boardWidth/2f, -boardHeight/2f,_transform.position.z),
                new Vector3(-boardWidth/2f, +boardHeight/2f,_transform.position.z),
                new Vector3(+boardWidth/2f, +boardHeight/2f,_transform.position.z),
                new Vector3(boardWidth/2f, -boardHeight/2f,_transform.position.z),
            }
        );
        _backAlpha.vertices = verts;
        _backAlpha.Draw(true);

        // Baseline area that UpdateProgress measures each cut against.
        areaAtlevelStart = _fill.Area();
        gameEnd = false;

        levelCuts = 0;
        perfects = 0;
        lives = myStartingLives;
        score = 0;

        GameController.Instance.canTouch = true;
    }

    protected override void SetupObjects()
    {
        base.SetupObjects();

        _balls = new List<BallController>();

        _balls.Add(CreateBall("ball"));
    }

    public override void Cut(Vector3 cut1, Vector3 cut2)
    {
        base.Cut(cut1, cut2);

        Cutter.CutResult result = cutter.CutBox(verts, cut1, cut2);

        // A cut that does not split the board into two pieces changes nothing and is not counted.
        if (result.box1 == null || result.box2 == null)
            return;

        // The piece holding the ball becomes the new board and the other piece goes to
        // ParticleEffect; if neither contains the ball, verts stays unchanged but progress is
        // still updated.
        if (geometry.IsInside(result.box1, _balls[0].transform.position, true))
        {
            Debug.Log("Box1");
            ParticleEffect(result.box2, geometry.BoundingBox(verts));
            verts = result.box1;
        }
        else
        if (geometry.IsInside(result.box2, _balls[0].transform.position, true))
        {
            Debug.Log("Box2");
            ParticleEffect(result.box1, geometry.BoundingBox(verts));
            verts = result.box2;
        }

        UpdateProgress();
        ++levelCuts;
    }

    protected override void UpdateProgress()
    {
        // Removed fraction doubled, so removing exactly half the starting area yields 1; e.g.
        // start 10 and now 6 gives 0.4 × 2 = 0.8, which is below 1 and ends the run.
        float fill = (areaAtlevelStart - _fill.Area()) / areaAtlevelStart;
        fill *= 2f;
        
        this.progress = fill <= 1f ? fill : 1f;
        // LevelDone runs after every cut; the pass or fail decision stored in gameEnd is acted on
        // later in Flushed.
        LevelDone();

        if (fill < 1f)
        {
            lives = 0;
            gameEnd = true;
        }        
    }

    public override void Flushed()
    {
        base.Flushed();

        if (_balls == null)
            return;

        // The ball stops in both branches and only restarts in BoardScaled or reFill.
        _balls[0].StopMove();

        if (gameEnd)
        {
            GameController.Instance.FinishGame("Failed to scale board.");
        }
        else
        {
            score++;
            levelCuts = 0;
            LoadNextlevel();
        }
    }

    private void LoadNextlevel()
    {
        _backAlpha.vertices = new List<Vector3>();

        // Each unit returned by ScaleUp adds 0.25 speed; e.g. 4 units raise 3 to 4.
        float speedUp = _scaler.ScaleUp(verts);

        Debug.Log("Speed up Units: " + speedUp);
        ballSpeed += (speedUp * 0.25f);

        if (ballSpeed > 10f)
            ballSpeed = 10f;

        if (ballSpeed < 3f)
            ballSpeed = 3f;

        // Touch stays off until BoardScaled turns it back on.
        GameController.Instance.canTouch = false;
    }

    public override void BoardScaled()
    {
        GameController.Instance.canTouch = true;

        if (_balls != null)
        {
            _balls[0].BeginMove(ballSpeed);
        }

        this.progress = 0f;
        // Rebaselines on the scaled board so the next level's first cut is judged from its own
        // starting area.
        areaAtlevelStart = _fill.Area();

        base.BoardScaled();
    }

    public override bool BallCollideWithBlade(GameObject ball)
    {
        base.BallCollideWithBlade(ball);

        // With one starting life, any blade hit drops lives to 0, hides the ball and returns
        // false.
        lives--;
        levelCuts++;

        if (lives <= 0)
        {
            HideBall(ball);
            return false;
        }
        
        return true;
    }

    public override void reFill()
    {
        base.reFill();

        // Clears the failure flag and restores lives so play resumes on the current board at the
        // stored speed.
        gameEnd = false;

        lives = myStartingLives;
        perfects = 0;

        _balls[0].BeginMove(ballSpeed);
    }

    public override SlicerGenerator GetSlicerGen()
    {
        // Each call adds a new child GameObject under the board carrying a PerfectSlicerGenerator.
        GameObject generator = new GameObject();
        generator.transform.parent = _transform;
        return generator.AddComponent<PerfectSlicerGenerator>();
    }
}
