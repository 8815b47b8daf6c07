/*
 * Draws a polygon outline through a LineRenderer that Awake adds to the same object, and tests
 * segments against the polygon's edges. Property setters forward to that renderer once it exists;
 * before Awake only color and vertices are stored, and stored vertices are not drawn until set
 * again. With loop on, the drawn line returns to the first vertex while the stored list does not.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrokePolygon : MonoBehaviour
{
	/// <summary>
	/// Read only when vertices is assigned, so changing it later does not redraw the outline.
	/// </summary>
	public bool loop = true;


	LineRenderer line;
	Color _color;
	List<Vector3> _vertices;

	public Material material
	{
		get
		{
			if (line != null)
			{
				return line.material;
			}

			return null;
		}

		set
		{
			if (line != null)
			{
				line.material = value;
			}
		}
	}

	public Color color
	{
		get
		{
			return _color;
		}

		set
		{
			_color = value;

			if (line != null)
			{
				line.startColor = _color;
				line.endColor = _color;
			}
		}
	}

	public List<Vector3> vertices
	{
		get
		{
			return _vertices;
		}

		set
		{
			// The stored copy never gets the closing vertex; only the drawn copy gains it, so the
			// caller's list is left as it is.
			_vertices = new List<Vector3>(value);
			value = new List<Vector3>(value);

			if (loop && _vertices.Count > 0)
			{
				value.Add(_vertices[0]);
			}

			if (line != null)
			{
				// Positions come from the drawn copy, which holds the closing point, so a looped
				// square draws 5 positions while vertices keeps 4.
				line.positionCount = value.Count;
				line.SetPositions(value.ToArray());
			}
		}
	}

	public string sortingLayer
	{
		get
		{
			if (line != null)
			{
				return line.sortingLayerName;
			}

			return string.Empty;
		}

		set
		{
			if (line != null)
			{
				line.sortingLayerName = value;
			}
		}
	}

	public int sortingOrder
	{
		get
		{
			if (line != null)
			{
				return line.sortingOrder;
			}

			return 0;
		}

		set
		{
			if (line != null)
			{
				line.sortingOrder = value;
			}
		}
	}


	/// <summary>
	/// Works only after Awake has created the renderer; SetWidth has the same requirement.
	/// </summary>
	public bool userWorldSpace
	{
		set
		{
			line.useWorldSpace = value;
		}
	}


	/// <summary>
	/// Returns a copy of the stored vertices shifted by this object's world position, so (1,0,0) on
	/// an object at (2,3,0) becomes (3,3,0).
	/// </summary>
	private List<Vector3> ResolveVertices()
	{
		List<Vector3> lst = new List<Vector3>(vertices);

		for (int i = 0; i < lst.Count; i++)
		{
			lst[i] = lst[i] + transform.position;
		}

		return lst;
	}

	public void SetWidth(float w)
	{
		line.startWidth = w;
		line.endWidth = w;
	}

	/// <summary>
	/// Walks every edge, including last to first, and at the first edge that segment p–q crosses it
	/// snaps p onto that edge: a horizontal edge sets p.y, any other edge sets p.x to its first
	/// vertex's x. Edges come from the stored local vertices.
	/// </summary>
	public bool isCollission(ref Vector3 p, Vector3 q, Blade.Direction dir)
	{
        Geometry g = new Geometry ();

		for (int i = 0; i < vertices.Count; i++)
		{
			int next_point = i + 1;
			if (next_point >= vertices.Count)
			{
				next_point = 0;
			}
			if (g.doIntersect(p, q, vertices[i], vertices[next_point]))
			{
				if (Mathf.Approximately(vertices[i].y, vertices[next_point].y))
				{
					p.y = vertices[i].y;
					return true;
				}

				p.x = vertices[i].x;


				return true;
			}
		}
		return false;
	}

	bool approx(float a, float b, float tolerance)
	{
		return Mathf.Abs(a - b) <= tolerance;
	}

	/// <summary>
	/// Inclusive range test that accepts either bound order, so between(5, 2, 3) is true.
	/// </summary>
	bool between(float a, float b, float x)
	{
		return (((x >= a) && (x <= b)) || ((x >= b) && (x <= a)));
	}

	// Use this for initialization
	void Awake()
	{
		line = gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;

		line.numCornerVertices = 90;
		line.numCapVertices = 90;
		line.startWidth = 0.05f;
		line.endWidth = 0.05f;
	}



	// Update is called once per frame
	void Update()
	{

	}
}
