using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a board polygon along a blade's path: from cut1 to the corner (cut1.x, cut2.y) and on to
/// cut2, straight when the corner meets an end. Both ends must lie on the boundary.
/// </summary>
public class Cutter
{
	public class CutResult
	{
		public List<Vector3> box1;
		public List<Vector3> box2;
	}

	private Geometry geometry = new Geometry();

	/// <summary>
	/// Gives the two pieces in the polygon's winding, or nulls when the path does not split it in two.
	/// </summary>
	public CutResult CutBox(List<Vector3> verts, Vector3 cut1, Vector3 cut2)
	{
		CutResult result = new CutResult();

		int edge1 = FindEdge(verts, cut1);
		int edge2 = FindEdge(verts, cut2);

		if (edge1 < 0 || edge2 < 0)
			return result;

		List<Vector3> turn = new List<Vector3>();
		Vector3 corner = new Vector3(cut1.x, cut2.y, cut1.z);

		if ((corner - cut1).magnitude > Geometry.EPSILON && (corner - cut2).magnitude > Geometry.EPSILON)
			turn.Add(corner);

		List<Vector3> box1 = Piece(verts, cut2, edge2, cut1, edge1, turn);
		List<Vector3> box2 = Piece(verts, cut1, edge1, cut2, edge2, turn);

		if (box1.Count > 2 && box2.Count > 2)
		{
			result.box1 = box1;
			result.box2 = box2;
		}

		return result;
	}

	// The index of the first edge, from verts[i] to the next vertex, that the point lies on.
	int FindEdge(List<Vector3> verts, Vector3 point)
	{
		for (int i = 0; i < verts.Count; i++)
		{
			if (geometry.OnSegment(point, verts[i], verts[(i + 1) % verts.Count]))
				return i;
		}

		return -1;
	}

	// The boundary from 'from' forward to 'to', then back along the path's turn.
	List<Vector3> Piece(List<Vector3> verts, Vector3 from, int fromEdge, Vector3 to, int toEdge, List<Vector3> turn)
	{
		List<Vector3> piece = new List<Vector3> { from };

		// On a shared edge the walk is empty when 'to' lies ahead of 'from', else it goes all round.
		bool ahead = fromEdge == toEdge && (to - verts[fromEdge]).magnitude >= (from - verts[fromEdge]).magnitude;

		for (int i = fromEdge; !ahead; )
		{
			i = (i + 1) % verts.Count;
			piece.Add(verts[i]);
			ahead = i == toEdge;
		}

		piece.Add(to);
		piece.AddRange(turn);

		// Drops repeated points and points inside a straight run; a piece of no area ends up empty.
		for (int i = 0; i < piece.Count && piece.Count > 2; )
		{
			Vector3 prev = piece[(i + piece.Count - 1) % piece.Count];
			Vector3 next = piece[(i + 1) % piece.Count];

			if (geometry.Area(new Vector3[] { prev, piece[i], next }) <= Geometry.EPSILON)
			{
				piece.RemoveAt(i);

				if (i > 0)
					i--;
			}
			else
			{
				i++;
			}
		}

		return piece;
	}
}
