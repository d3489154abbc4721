/*
 * Gives Rigidbody2D an explosion push: the force points away from the centre and fades linearly
 * with distance, with an optional fixed upward push in the second overload.
 */
using UnityEngine;

public static class Rigidbody2DExtension
{

	public static void AddExplosionForce(this Rigidbody2D body,float explosionForce, Vector3 explosionPosition, float explosionRadius){
		var dir = (body.transform.position - explosionPosition);
		// Linear falloff: 1 at the centre, 0 at the radius and beyond it. Radius 10 at distance 4
		// gives 0.6.
		float wearoff = Mathf.Clamp01(1 - (dir.magnitude / explosionRadius));
		body.AddForce(dir.normalized * explosionForce * wearoff);
	}

	public static void AddExplosionForce(this Rigidbody2D body,float explosionForce, Vector3 explosionPosition, float explosionRadius,float upliftModifier){
		var dir = (body.transform.position - explosionPosition);  
		float wearoff = Mathf.Clamp01(1 - (dir.magnitude / explosionRadius));
		Vector3 baseForce = dir.normalized * explosionForce * wearoff;
		body.AddForce(baseForce);

		// The uplift ignores distance: modifier 2 with radius 10 gives 0.8 of explosionForce
		// straight up, even for bodies outside the radius.
		float upliftWearoff = 1 - upliftModifier / explosionRadius;
		Vector3 upliftForce = Vector2.up * explosionForce * upliftWearoff;
		body.AddForce(upliftForce);
	}

}
