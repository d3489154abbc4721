using UnityEngine;

public class wheel : MonoBehaviour {
    public Transform Target;

    Transform whl;
    public float maxDis;

    float nowdis;

	// Use this for initialization
	void Start () {
        whl = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {


        whl.localRotation = Target.localRotation;



	}
}
