using UnityEngine;

public class moregames : MonoBehaviour
{
    public tk2dButton button;
	
	// Use this for initialization
	void Start()
	{
		button.ButtonPressedEvent += BuyNow;
	}
	
	void BuyNow(tk2dButton evt)
	{		
		try
		{
			Application.OpenURL("market://search?q=co@:WelbeVel");
		}
		catch
		{
			Application.OpenURL("https://play.google.co@/store/apps/developer?id=WelbeVel");
		}
	}	
	
	// Update is called once per frame
	void Update ()
	{
	}
}
