using UnityEngine;

/// <summary>
/// An endless road's background and colour; the camera takes the colour when the car reaches the road.
/// </summary>
public class CameraColor : MonoBehaviour {
	public GameObject bg;
	public Color color;

	public void ChangeColor()
	{
		Camera.main.backgroundColor = color;
	}
}
