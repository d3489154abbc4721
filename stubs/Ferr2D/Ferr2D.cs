// Stand-in for the Ferr2D terrain asset: the path's vertices are kept for real; building the mesh and the
// collider is renderer and physics work, so the terrain only counts its rebuilds.
using System.Collections.Generic;
using UnityEngine;

public class Ferr2D_Path : MonoBehaviour
{
	public List<Vector2> pathVerts = new List<Vector2>();

	public void Add(Vector2 aPoint) { pathVerts.Add(aPoint); }

	/// <summary>Moves the object's origin to the middle of its vertices, leaving them where they are in the world.</summary>
	public void ReCenter()
	{
		if (pathVerts.Count == 0) return;
		Vector2 min = pathVerts[0], max = pathVerts[0];
		foreach (Vector2 v in pathVerts)
		{
			min = new Vector2(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y));
			max = new Vector2(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y));
		}
		Vector2 center = (min + max) / 2;
		for (int i = 0; i < pathVerts.Count; i++) pathVerts[i] -= center;
		transform.position += transform.rotation * Vector3.Scale(transform.lossyScale, center);
	}
}

public class Ferr2DT_PathTerrain : MonoBehaviour, Ferr2D_IPath
{
	public int pathBuilds, colliderBuilds;
	public void RecreatePath() { pathBuilds++; }
	public void RecreateCollider() { colliderBuilds++; }
}
