using UnityEngine;

public class Gtext : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<GUIText>().text = "" + Input.acceleration.ToString ();
	}
}
