using UnityEngine;

public class noads : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("adsremoved") == 1 || (Main.GetSingle().nowLevel < 1 && Main.GetSingle().mode == Main.STORY))
        {
            GameObject.Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
