/*
 * Sets the renderer's sorting layer at start, "bg" unless changed in the Inspector.
 */
using UnityEngine;

public class SetLayer : MonoBehaviour {
	public string layer="bg";
	void Start () {
		this.renderer.sortingLayerName=layer;
	}
}
