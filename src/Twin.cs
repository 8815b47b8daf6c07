/*
 * Runs a level that starts with one ball on a square board and doubles the balls after each
 * scale-up. Cut keeps the larger part as verts and removes balls left in the smaller part, scoring
 * a perfect for each, and UpdateProgress turns the removed area into progress. Flushed stops the
 * balls and calls LoadNextlevel, which speeds them up and blocks touch until BoardScaled.
 */
using System.Collections.Generic;
using UnityEngine;

public class Twin : GameBoard
{
	/// <summary>
	/// Cuts plus blade hits in this level; one or none earns a perfect in Flushed.
	/// </summary>
	int levelCuts;
	float areaAtlevelStart;

	/// <summary>
	/// Grows by a quarter of the units the scaler reports and is clamped to 3..10: from 2 with 4
	/// units it becomes 3.
	/// </summary>
	float ballSpeed = 2f;
	int myStartingLives = 3;

	public override string ModeName
	{
		get
		{
			return "twin";
		}
	}

    protected override void SetupGame()
	{
		foreach (var ball in _balls)
		{
			ball.transform.localPosition = Vector3.zero;
			ball.BeginMove(ballSpeed);
		}
		float boardHeight = ScreenSize.y * 0.560f;
		float boardWidth = ScreenSize.x * 0.95f;

		if (boardHeight < boardWidth)
			boardWidth = boardHeight;
		else if (boardWidth < boardHeight)
			boardHeight = boardWidth;

		verts = new List<Vector3>(
			new Vector3[]{
				new Vector3(-boardWidth/2,-boardHeight/2, _transform.position.z),
				new Vector3(-boardWidth/2, boardHeight/2, _transform.position.z),
				new Vector3( boardWidth/2, boardHeight/2, _transform.position.z),
				new Vector3( boardWidth/2,-boardHeight/2, _transform.position.z)
			}
		);

		_backAlpha.vertices = verts;
		_backAlpha.Draw(true);

		areaAtlevelStart = _fill.Area();

		levelCuts = 0;

		perfects = 0;
		lives = myStartingLives;
		score = 0;

	}




    protected override void SetupObjects()
	{
		base.SetupObjects();
		CreateBalls(1);
	}

	/// <summary>
	/// Spawns count balls at the first ball's position, or at the origin when the list is empty.
	/// </summary>
	private void CreateBalls(int count)
	{
		if (_balls == null)
		{
			_balls = new List<BallController>();
		}

		Vector2 postion = Vector2.zero;

		if (_balls.Count > 0)
		{
			postion = _balls[0].transform.position;
		}

		for (int i = 0; i < count; i++)
		{
			BallController b = CreateBall("ball");
			b.transform.position = postion;
			_balls.Add(b);
		}
	}

	public override void Cut(Vector3 cut1, Vector3 cut2)
	{
		base.Cut(cut1, cut2);


		var r = cutter.CutBox(verts, cut1, cut2);

		if (r.box1 == null || r.box2 == null) return;

		List<int> indexesToRemove = new List<int>();

		List<Vector3> boardVerts, cutAwayVerts;

		// The part with the smaller area becomes boardVerts; equal areas pick box2.
		if (geometry.Area(r.box1.ToArray()) < geometry.Area(r.box2.ToArray()))
		{
			boardVerts = r.box1;
			cutAwayVerts = r.box2;
		}
		else
		{
			boardVerts = r.box2;
			cutAwayVerts = r.box1;
		}

		for (int i = 0; i < _balls.Count; i++)
		{
			if (geometry.IsInside(boardVerts, _balls[i].transform.position, false))
			{
				indexesToRemove.Add(i);
			}
		}

		//only remove balls from smallest cut part
		if (indexesToRemove.Count == _balls.Count)
		{
			var temp = boardVerts;
			boardVerts = cutAwayVerts;
			cutAwayVerts = temp;
			indexesToRemove.Clear();
		}
		else
		{
			// Subtracting i offsets the shift caused by earlier removals, since the indexes
			// ascend.
			for (int i = 0; i < indexesToRemove.Count; i++)
			{
				_balls[indexesToRemove[i] - i].DestroySweet();
				_balls.RemoveAt(indexesToRemove[i] - i);
				perfects++;

			}
		}

		ParticleEffect(boardVerts, geometry.BoundingBox(verts));

		verts = cutAwayVerts;

		UpdateProgress();

		levelCuts++;
	}

	protected override void UpdateProgress()
	{

		// A fill area going from 100 to 80 gives 0.2, doubled to 0.4 progress; removing half the
		// area ends the level.
		var areaRemoved = (areaAtlevelStart - _fill.Area()) / areaAtlevelStart;
		areaRemoved *= 2;

		progress = (areaRemoved <= 1) ? areaRemoved : 1;

		// A board with no balls left counts as finished.
		if (_balls.Count < 1)
		{
			progress = 1;
			areaRemoved = 1;
		}

		if (areaRemoved >= 1)
		{
			LevelDone();
		}
	}

    public override void Flushed()
	{
		base.Flushed();

		if (_balls == null) return;

		foreach (var ball in _balls)
		{
			ball.StopMove();
		}

		score++;

		if (levelCuts <= 1)
		{
			perfects++;
		}

		// Reset before LoadNextlevel; BoardScaled reads the area again after scaling.
		areaAtlevelStart = _fill.Area();

		levelCuts = 0;

		LoadNextlevel();


	}

	void LoadNextlevel()
	{
		_backAlpha.vertices = new List<Vector3>();
		float unitsScaledUp = _scaler.ScaleUp(verts);
		UnityEngine.Debug.Log("Speed up Units: " + unitsScaledUp);
		ballSpeed += unitsScaledUp * 0.25f;

		//make it nice and smooth
		if (ballSpeed > 10.0f)
			ballSpeed = 10.0f;

		if (ballSpeed < 3.0f)
			ballSpeed = 3.0f;

		GameController.Instance.canTouch = false;
	}

	public override void BoardScaled()
	{
		GameController.Instance.canTouch = true;
		progress = 0;
		areaAtlevelStart = _fill.Area();
		// Adds as many balls as already exist, doubling them: 2 become 4, and with none left none
		// are added.
		CreateBalls(_balls.Count);

		foreach (BallController ball in _balls)
		{
			ball.BeginMove(ballSpeed);
		}

		base.BoardScaled();
	}

	public override bool BallCollideWithBlade(GameObject ball)
	{
		base.BallCollideWithBlade(ball);
		lives--;
		levelCuts++;

		if (lives <= 0)
		{
			HideBall(ball);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Restores lives and clears perfects, then restarts the balls at the current speed.
	/// </summary>
	public override void reFill()
	{
		base.reFill();

		lives = myStartingLives;
		perfects = 0;

		foreach (var ball in _balls)
		{
			ball.BeginMove(ballSpeed);
		}


	}

	/// <summary>
	/// The slicer generator lives on a new child object of this board.
	/// </summary>
	public override SlicerGenerator GetSlicerGen()
	{
		GameObject g = new GameObject();
		g.transform.parent = _transform;
		return g.AddComponent<ArcadeSlicerGenerator>();
	}
}
