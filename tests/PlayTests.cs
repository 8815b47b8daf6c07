/*
 * Drives whole runs of the three modes, either through GameScene commands or by cutting the board
 * directly, and then checks the state line each command returns and the board's own fields. Every
 * test starts from Scenes.New, so nothing saved carries over. Scenes.PlaceBalls parks the balls
 * before a cut, so the result depends only on where the cut is. Checks on the state line end a
 * field with a space, so that "score=1 " cannot also match "score=10".
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
    // Half the side of the starting square: min(0.56 x 10, 0.95 x 5.625) / 2.
    const float H = 2.671875f;

    [Fact]
    public void PerfectWinsALevelThenFailsAShortCutAndContinues()
    {
        GameScene scene = Scenes.New();
        // Fixing the seed makes the drags below give the same result on every run.
        scene.Execute("seed 1");
        scene.Execute("play perfect");
        scene.Execute("drag 0.5 -2.3");
        string won = scene.Execute("wait 2");
        Assert.Contains("score=1 ", won);
        Assert.Contains("area=12.67 ", won);
        Assert.Contains("touch=on", won);

        scene.Execute("drag 0.5 -2.3");
        string lost = scene.Execute("wait 2");
        Assert.Contains("touch=off", lost);
        Assert.Contains("over=Failed to scale board.", lost);
        Assert.Contains("best=1 ", lost);

        // Continue resumes the lost run with one life, turns touch back on and clears the
        // game-over reason.
        string goesOn = scene.Execute("continue");
        Assert.Contains("lives=1 ", goesOn);
        Assert.Contains("touch=on", goesOn);
        Assert.Contains("over=-", goesOn);
    }

    [Fact]
    public void TwinScalesTheBoardUpAfterALevelAndSpeedsTheBall()
    {
        GameScene scene = Scenes.New();
        scene.Execute("seed 3");
        scene.Execute("play twin");
        scene.Execute("drag 1 -2.5");
        string next = scene.Execute("wait 2");
        Assert.Contains("score=1 ", next);

        // The kept piece's bounding box grows back to the full side.
        Rect box = scene.game.board.geometry.BoundingBox(scene.game.board.verts);
        // The full side is 2H = 5.34375, so the longer side of the kept piece's box must return to
        // that.
        Assert.Equal(2 * H, Mathf.Max(box.width, box.height), 3);
        Assert.True((float)GameScene.Get(scene.game.board, "ballSpeed") > 2f);
    }

    [Fact]
    public void TripletTrapsBallsInTheSmallerPiece()
    {
        GameScene scene = Scenes.New();
        scene.Execute("seed 1");
        scene.Execute("play triplet");
        scene.Execute("wait 1");
        scene.Execute("drag 2 -2.3");
        string state = scene.Execute("wait 2");
        Assert.Contains("perfects=2 ", state);
        Assert.Single(scene.game.board._balls);
        // 4H² ≈ 28.56 is the whole starting board, so the fill must have lost area.
        Assert.True(scene.game.board._fill.Area() < 4 * H * H);
    }

    [Fact]
    public void PerfectCountsRemovingExactlyHalfAsALevel()
    {
        GameScene scene = Scenes.New();
        scene.Execute("play perfect");
        Scenes.PlaceBalls(scene, new Vector3(-1f, 0f));

        // A vertical cut at x = 0 splits the square into two equal halves, each H wide and 2H
        // tall.
        scene.game.board.Cut(new Vector3(0f, H), new Vector3(0f, -H));
        scene.Execute("wait 1.5");
        Assert.Equal(1, scene.game.board.score);
        Assert.Null(scene.game.gameOverReason);
    }

    [Fact]
    public void TwinRemovesBallsFromTheSmallerPieceAndDoublesThemAfterALevel()
    {
        GameScene scene = Scenes.New();
        scene.Execute("play twin");
        Scenes.PlaceBalls(scene, new Vector3(-1f, 0f));

        // The only ball is in the smaller piece, so that piece is kept and no ball goes.
        scene.game.board.Cut(new Vector3(-0.5f, H), new Vector3(-0.5f, -H));
        // The kept left piece runs from x = -H to -0.5, so it is H - 0.5 = 2.171875 wide and 2H
        // tall.
        Assert.Equal(2.171875f * 2 * H, scene.game.board._fill.Area(), 3);
        scene.Execute("wait 1.5");
        Assert.Equal(2, scene.game.board._balls.Count);

        // A ball in the smaller piece goes, and the larger piece is kept.
        Scenes.PlaceBalls(scene, new Vector3(-0.8f, 0f), new Vector3(0.5f, 0f));
        int perfects = scene.game.board.perfects;
        // At x = -0.3 the left piece is 2.371875 wide and the right one 2.971875, so the ball at
        // -0.8 is in the smaller piece.
        scene.game.board.Cut(new Vector3(-0.3f, H), new Vector3(-0.3f, -H));
        Assert.Single(scene.game.board._balls);
        Assert.Equal(0.5f, scene.game.board._balls[0].transform.localPosition.x, 3);
        Assert.Equal(perfects + 1, scene.game.board.perfects);
        Assert.True(scene.game.board.geometry.IsInside(scene.game.board.verts, new Vector3(0.5f, 0f), false));
    }

    [Fact]
    public void TripletRefillsToThreeBallsAfterALevel()
    {
        GameScene scene = Scenes.New();
        scene.Execute("play triplet");
        Scenes.PlaceBalls(scene, new Vector3(1.5f, 0f), new Vector3(-1f, 0f), new Vector3(-1f, 0f));

        // At x = 1 the right piece is only H - 1 = 1.671875 wide, and the ball at 1.5 goes with
        // it, so two balls remain.
        scene.game.board.Cut(new Vector3(1f, H), new Vector3(1f, -H));
        Assert.Equal(2, scene.game.board._balls.Count);
        // At x = -1.5 the left strip is 1.171875 wide and holds neither ball at -1; once the level
        // is won, the count refills to three.
        scene.game.board.Cut(new Vector3(-1.5f, H), new Vector3(-1.5f, -H));
        scene.Execute("wait 1.5");
        Assert.Equal(3, scene.game.board._balls.Count);
        Assert.Equal(1, scene.game.board.score);
    }

    [Fact]
    public void ABladeHittingABallCostsALifeAndTheLastEndsTheRun()
    {
        GameScene scene = Scenes.New();
        scene.Execute("play twin");
        Scenes.PlaceBalls(scene, new Vector3(0.5f, 0f));
        // The drag runs down through x = 0.5 across the parked ball, so the blade hits it, and the
        // area stays at the full 4H² ≈ 28.56.
        scene.Execute("drag 0.5 -2");
        string hit = scene.Execute("wait 1");
        Assert.Contains("lives=2 ", hit);
        Assert.Contains("area=28.56 ", hit);
        Assert.NotNull(scene.Token());

        scene.Execute("play perfect");
        Scenes.PlaceBalls(scene, new Vector3(0.5f, 0f));
        scene.Execute("drag 0.5 -2");
        string over = scene.Execute("wait 1");
        Assert.Contains("lives=0 ", over);
        Assert.Contains("balls=[]", over);
        Assert.Contains("over=A ball hit the blade.", over);
        Assert.DoesNotContain("balls=[]", scene.Execute("continue"));
    }
}
