using UnityEngine;

/// <summary>
/// A crate that a blast throws.
/// </summary>
public class Box : MonoBehaviour {
	public void Explode(Vector2 dir,float force)
	{
		rigidbody2D.isKinematic = false;
		rigidbody2D.velocity = dir.normalized*force;
	}
}
