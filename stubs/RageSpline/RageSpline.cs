// Stand-in for the RageSpline vector asset: the outline colour is kept; the mesh is renderer work.
using UnityEngine;

public class RageSpline : MonoBehaviour
{
	public Color outlineColor1 = Color.black;
	public int meshRefreshes;
	public void RefreshMesh() { meshRefreshes++; }
}
