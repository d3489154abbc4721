/*
 * Plays a landing sound when the relative impact speed is below -30 on y.
 */
using UnityEngine;

public class DecteWheelHitRoad : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.relativeVelocity.y < -30)
		{
			Main.GetSingle().PlaySoundEffect("hitroad",1,1,0,0);
		}
	}
}
