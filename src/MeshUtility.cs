using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds meshes from code: merged meshes, flat footprint quads and rectangles.
/// </summary>
public static class MeshUtility
{
	/// <summary>
	/// One mesh holding the vertices and triangles of all the meshes, in their own coordinates.
	/// UVs are kept only when every mesh has them.
	/// </summary>
	public static Mesh CombineMeshes(Mesh[] meshes)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<int> triangles = new List<int>();
		bool allUv = true;
		foreach (Mesh m in meshes)
		{
			if (m == null)
			{
				continue;
			}
			int offset = vertices.Count;
			Vector3[] v = m.vertices;
			Vector2[] uv = m.uv;
			vertices.AddRange(v);
			if (uv != null && uv.Length == v.Length)
			{
				uvs.AddRange(uv);
			}
			else
			{
				allUv = false;
			}
			foreach (int index in m.triangles)
			{
				triangles.Add(index + offset);
			}
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		if (allUv && uvs.Count == vertices.Count)
		{
			mesh.uv = uvs.ToArray();
		}
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}

	/// <summary>
	/// One flat quad at y = 0 per bounds, covering its x/z extent; the y of the bounds is ignored.
	/// </summary>
	public static Mesh CreateMeshFromBounds_ignoreY(Bounds[] boundsList)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<int> triangles = new List<int>();
		foreach (Bounds b in boundsList)
		{
			int o = vertices.Count;
			vertices.Add(new Vector3(b.min.x, 0f, b.min.z));
			vertices.Add(new Vector3(b.max.x, 0f, b.min.z));
			vertices.Add(new Vector3(b.min.x, 0f, b.max.z));
			vertices.Add(new Vector3(b.max.x, 0f, b.max.z));
			uvs.Add(new Vector2(0f, 0f));
			uvs.Add(new Vector2(1f, 0f));
			uvs.Add(new Vector2(0f, 1f));
			uvs.Add(new Vector2(1f, 1f));
			AddQuad(triangles, o);
		}
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uvs.ToArray();
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}

	/// <summary>
	/// A width x height rectangle centred on the origin with four vertices: 0 and 2 on the -x side,
	/// 1 and 3 on the +x side. bVertical lays it in the x/y plane facing -z; otherwise in the x/z
	/// plane facing up.
	/// </summary>
	public static Mesh CreateRectangle(float width, float height, bool bVertical)
	{
		float w = width * 0.5f;
		float h = height * 0.5f;
		Vector3[] vertices;
		if (bVertical)
		{
			vertices = new Vector3[] { new Vector3(-w, -h, 0f), new Vector3(w, -h, 0f), new Vector3(-w, h, 0f), new Vector3(w, h, 0f) };
		}
		else
		{
			vertices = new Vector3[] { new Vector3(-w, 0f, -h), new Vector3(w, 0f, -h), new Vector3(-w, 0f, h), new Vector3(w, 0f, h) };
		}
		List<int> triangles = new List<int>();
		AddQuad(triangles, 0);
		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}

	// Clockwise seen from the front, as the engine draws front faces.
	static void AddQuad(List<int> triangles, int o)
	{
		triangles.Add(o);
		triangles.Add(o + 2);
		triangles.Add(o + 1);
		triangles.Add(o + 2);
		triangles.Add(o + 3);
		triangles.Add(o + 1);
	}
}
