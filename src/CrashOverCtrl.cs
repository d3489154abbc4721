/*
 * While touching a layer 11 object, moves itself to layer 10, with isKinematic toggled around the
 * change.
 */
using UnityEngine;

public class CrashOverCtrl : MonoBehaviour {
	void OnCollisionStay2D(Collision2D coll)
	{
		if(coll.gameObject.layer == 11)
		{
			if(gameObject.layer != 10)
			{
				gameObject.rigidbody2D.isKinematic = true;
				gameObject.layer = 10;
				gameObject.rigidbody2D.isKinematic = false;
			}
		}
	}
}
