using UnityEngine;

public class dao : MonoBehaviour {
    public Ferr2D_Path t;
	// Use this for initialization
	void Start () {
        t.ReCenter();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
