using UnityEngine;

public class setCamera : MonoBehaviour {
    public tk2dCamera ca;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
