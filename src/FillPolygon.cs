using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A filled polygon whose mesh is triangulated from its vertices.
/// </summary>
public class FillPolygon : MonoBehaviour
{
	public List<Vector3> vertices = new List<Vector3>();

	MeshFilter filter;

	void Awake()
	{
		filter = gameObject.AddComponent<MeshFilter>();
	}

	/// <summary>
	/// Rebuilds the mesh from the vertices and shows or hides it.
	/// </summary>
	public void Draw(bool show)
	{
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = new Triangulator(vertices).Triangulate();

		filter.mesh = mesh;
		gameObject.SetActive(show);
	}

	public float Area()
	{
		return new Geometry().Area(vertices.ToArray());
	}
}
