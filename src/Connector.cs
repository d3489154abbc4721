using UnityEngine;

public class Connector : MonoBehaviour {
	public HingeJoint2D zombiehinge;
	public HingeJoint2D carhinge;

	float breakTime;

	// Use this for initialization
	void Start () {
	
		breakTime = Random.Range(6f,15f);
	}
	
	// Update is called once per frame
	void Update () {
		breakTime -=Time.deltaTime;
		if(breakTime < 0)
		{
			Destroy(gameObject);
		}
	}
}
