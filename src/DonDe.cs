using UnityEngine;

public class DonDe : MonoBehaviour {
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
}
