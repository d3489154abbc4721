using UnityEngine;

public class SawAniCtrl1 : MonoBehaviour
{
	public Transform saw;

	public float rotationSpeed=10;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// Time.deltaTime in FixedUpdate is the fixed step, so rotationSpeed is in degrees per
		// second.
		saw.transform.Rotate(0,0,rotationSpeed*Time.deltaTime);
	}
}
