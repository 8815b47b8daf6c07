using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GeometryTests
{
    // A 4x4 square from (0,0), listed clockwise as the modes list theirs.
    static List<Vector3> Square()
    {
        return new List<Vector3> { new Vector3(0, 0), new Vector3(0, 4), new Vector3(4, 4), new Vector3(4, 0) };
    }

    static void AssertPieces(Cutter.CutResult r, float first, float second)
    {
        Assert.Equal(first, new Geometry().Area(r.box1.ToArray()), 3);
        Assert.Equal(second, new Geometry().Area(r.box2.ToArray()), 3);
    }

    [Fact]
    public void CutsASquareStraightAndInAnL()
    {
        AssertPieces(new Cutter().CutBox(Square(), new Vector3(1, 4), new Vector3(1, 0)), 4f, 12f);

        // Up arm tip first, then the right arm's; the L turns at (1,3).
        Cutter.CutResult l = new Cutter().CutBox(Square(), new Vector3(1, 4), new Vector3(4, 3));
        AssertPieces(l, 13f, 3f);
        Assert.Contains(new Vector3(1, 3), l.box1);
        Assert.Contains(new Vector3(1, 3), l.box2);
    }

    [Fact]
    public void CutsAnLShapedBoard()
    {
        // The square without its top right 2x2 corner: not convex.
        List<Vector3> board = new List<Vector3> { new Vector3(0, 0), new Vector3(0, 4), new Vector3(2, 4), new Vector3(2, 2), new Vector3(4, 2), new Vector3(4, 0) };

        // Dropped at (3,1) with arms down and left: the down arm stops on the bottom, the left one
        // on the left edge, so the L turns at the drop point.
        AssertPieces(new Cutter().CutBox(board, new Vector3(3, 0), new Vector3(0, 1)), 9f, 3f);

        // Dropped at (1,1) with arms up and right: the L wraps round the inner corner.
        AssertPieces(new Cutter().CutBox(board, new Vector3(1, 4), new Vector3(4, 1)), 7f, 5f);
    }

    [Fact]
    public void CutWhoseEndsAreNotOnTheBoundaryGivesNulls()
    {
        Cutter.CutResult inside = new Cutter().CutBox(Square(), new Vector3(1, 3), new Vector3(1, 0));
        Assert.Null(inside.box1);
        Assert.Null(inside.box2);

        // Along an edge: one piece would have no area.
        Cutter.CutResult along = new Cutter().CutBox(Square(), new Vector3(0, 4), new Vector3(0, 0));
        Assert.Null(along.box1);
        Assert.Null(along.box2);
    }

    [Fact]
    public void IsInsideCountsTheEdgeOnlyWhenAsked()
    {
        Geometry g = new Geometry();
        Assert.True(g.IsInside(Square(), new Vector3(2, 2), false));
        Assert.True(g.IsInside(Square(), new Vector3(4, 2), true));
        Assert.False(g.IsInside(Square(), new Vector3(4, 2), false));
        Assert.False(g.IsInside(Square(), new Vector3(5, 2), true));
    }

    [Fact]
    public void DoIntersectCrossingTouchingAndParallel()
    {
        Geometry g = new Geometry();
        Assert.True(g.doIntersect(new Vector3(0, 0), new Vector3(2, 2), new Vector3(0, 2), new Vector3(2, 0)));
        Assert.True(g.doIntersect(new Vector3(1, 0), new Vector3(1, 2), new Vector3(0, 2), new Vector3(3, 2)));
        Assert.True(g.doIntersect(new Vector3(0, 0), new Vector3(2, 0), new Vector3(1, 0), new Vector3(3, 0)));
        Assert.False(g.doIntersect(new Vector3(0, 0), new Vector3(2, 0), new Vector3(0, 1), new Vector3(2, 1)));
        Assert.False(g.doIntersect(new Vector3(1, 0), new Vector3(1, 1.9f), new Vector3(0, 2), new Vector3(3, 2)));
    }
}
