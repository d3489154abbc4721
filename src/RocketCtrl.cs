/*
 * Turns a rocket to follow its velocity. When it hits layer 11, or when StartExplode is called, it
 * hands its danger object to the rocket's parent, fires that explosion, and destroys the rocket.
 */
using UnityEngine;

public class RocketCtrl : MonoBehaviour
{
	public DangerCan danger;

	public Transform target;

	public float speed=1.0f;

	public float fixStartTime=0.05f;

	public void setSpeed(Vector2 vec)
	{
		rigidbody2D.velocity = vec;
	}	
	
	void FixedUpdate ()
	{
		transform.rotation = Quaternion.Euler (0, 0, Mathf.LerpAngle (transform.rotation.eulerAngles.z,- Vector2.Angle (rigidbody2D.velocity, Vector2.right),10 * Time.deltaTime));

	}

	public void StartExplode()
	{
		// Re-parenting first keeps the explosion alive when Destroy removes the rocket and its
		// children.
		danger.transform.parent=transform.parent;
		danger.StartExplode ();
		Destroy (this.gameObject);
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		if(coll.gameObject.layer==11) {
			danger.transform.parent=transform.parent;
			danger.StartExplode ();
			Destroy (this.gameObject);
		}
	}
	
}
