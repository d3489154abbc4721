/*
 * Each frame, places this object at anchor1 in obj1's local space, aims it at obl2 and stretches
 * its x scale to changeValue times the 2D distance between them.
 */
using UnityEngine;

public class Tendon : MonoBehaviour {
	public Transform obj1;
	public Transform obl2;
	public Vector3 anchor1;
	public Vector3 anchor2;
	public float changeValue;
	Transform tran;
	Transform tparent;
	// Use this for initialization
	void Start () {
		tran=transform;
		tparent=tran.parent;
	}
	
	// Update is called once per frame
	void Update () {
		// Temporarily parents to obj1 so that anchor1 is applied as an obj1-local offset, then
		// restores the original parent while keeping the world position.
		tran.parent=obj1;
		tran.localPosition=anchor1;
		tran.parent=tparent;
		tran.LookAt(obl2.position);
		
		// LookAt points the z axis at obl2, and turning -90 degrees around y brings the x axis
		// onto that direction, so the x stretch spans the gap.
		transform.Rotate(0,-90,0);
		tran.localScale=new Vector3(changeValue*Vector2.Distance(tran.position,obl2.position),4,1);
	}
    
}
