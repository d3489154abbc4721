/*
 * Offers a one-time reward button: a click sets the saved getfbreward flag, adds 1000 money and
 * opens an external page, and later Starts, or story mode with attack below 6, remove the button
 * at once.
 */
using UnityEngine;

public class removefb : MonoBehaviour
{
    public tk2dButton button;
	
	// Use this for initialization
	void Start()
	{
		if(PlayerPrefs.GetInt("getfbreward")==1 || (Main.GetSingle().attack < 6 && Main.GetSingle().mode == Main.STORY))
			Destroy(gameObject);		
		
		button.ButtonPressedEvent += BuyNow;
	}
	
	void BuyNow(tk2dButton evt)
	{		
		PlayerPrefs.SetInt("getfbreward",1);
		Main.GetSingle().money+=1000;		
		Application.OpenURL("https://www.facebook.com/WelbeVel");
			
		Destroy(gameObject);
	}	
	
	// Update is called once per frame
	void Update ()
	{
	}
}
