using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plane geometry of board polygons on x and y; z is ignored.
/// </summary>
public class Geometry
{
	// Distance within which points count as on a line.
	public const float EPSILON = 0.0001f;

	/// <summary>
	/// Whether segment p-q meets segment a-b, touching and collinear overlap included.
	/// </summary>
	public bool doIntersect(Vector3 p, Vector3 q, Vector3 a, Vector3 b)
	{
		if (Side(a, b, p) * Side(a, b, q) < 0 && Side(p, q, a) * Side(p, q, b) < 0)
			return true;

		return OnSegment(p, a, b) || OnSegment(q, a, b) || OnSegment(a, p, q) || OnSegment(b, p, q);
	}

	public bool OnSegment(Vector3 point, Vector3 a, Vector3 b)
	{
		return Mathf.Abs(Cross(a, b, point)) <= EPSILON * (b - a).magnitude
			&& point.x >= Mathf.Min(a.x, b.x) - EPSILON && point.x <= Mathf.Max(a.x, b.x) + EPSILON
			&& point.y >= Mathf.Min(a.y, b.y) - EPSILON && point.y <= Mathf.Max(a.y, b.y) + EPSILON;
	}

	/// <summary>
	/// Point in polygon by the even-odd rule; a point on an edge gives onEdge.
	/// </summary>
	public bool IsInside(List<Vector3> polygon, Vector3 point, bool onEdge)
	{
		bool inside = false;

		for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
		{
			Vector3 a = polygon[j];
			Vector3 b = polygon[i];

			if (OnSegment(point, a, b))
				return onEdge;

			// Counts the edges crossed by a ray from the point to the right.
			if ((a.y > point.y) != (b.y > point.y) && point.x < a.x + (point.y - a.y) * (b.x - a.x) / (b.y - a.y))
				inside = !inside;
		}

		return inside;
	}

	/// <summary>
	/// Shoelace area, positive whatever the winding.
	/// </summary>
	public float Area(Vector3[] polygon)
	{
		float sum = 0f;

		for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
			sum += polygon[j].x * polygon[i].y - polygon[i].x * polygon[j].y;

		return Mathf.Abs(sum) / 2f;
	}

	public Rect BoundingBox(List<Vector3> polygon)
	{
		float minX = polygon[0].x, maxX = minX, minY = polygon[0].y, maxY = minY;

		foreach (Vector3 v in polygon)
		{
			minX = Mathf.Min(minX, v.x);
			maxX = Mathf.Max(maxX, v.x);
			minY = Mathf.Min(minY, v.y);
			maxY = Mathf.Max(maxY, v.y);
		}

		return new Rect(minX, minY, maxX - minX, maxY - minY);
	}

	float Cross(Vector3 a, Vector3 b, Vector3 c)
	{
		return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
	}

	// Which side of line a-b the point c lies on: 1, -1, or 0 on the line.
	int Side(Vector3 a, Vector3 b, Vector3 c)
	{
		float cross = Cross(a, b, c);
		return Mathf.Abs(cross) <= EPSILON * (b - a).magnitude ? 0 : (cross > 0f ? 1 : -1);
	}
}
