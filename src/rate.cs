using UnityEngine;

public class rate : MonoBehaviour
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
			Application.OpenURL("market://details?id=co@.vg.MonsterDashHillRacer");
		}
		catch
		{
			Application.OpenURL("https://play.google.co@/store/apps/details?id=com.vg.MonsterDashHillRacer");
		}
	}	
	
	// Update is called once per frame
	void Update ()
	{
	}
}
