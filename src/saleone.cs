/*
 * Shows a one-time sale popup using the cost texts and coin amount stored in PlayerPrefs. When it
 * starts, it removes the object named housead. Buy starts the purchase of the stored offerid and
 * closes the popup, while close only destroys it.
 */
using UnityEngine;

public class saleone : MonoBehaviour
{

	public EasyFontTextMesh cost;
	public EasyFontTextMesh costvan;
	public EasyFontTextMesh coins;

	
	
	public tk2dButton button;
	public tk2dButton ButtonClose;
	
	// Use this for initialization
	void Start ()
	{
		cost.Text= PlayerPrefs.GetString("salecost");
		costvan.Text= PlayerPrefs.GetString("salecostvan");
		coins.Text=Main.ReturnMoneytxt(PlayerPrefs.GetInt ("salecoins"));
		
		
		button.ButtonPressedEvent += BuyNow;
		ButtonClose.ButtonPressedEvent += CloseNow;
		Destroy (GameObject.Find ("housead"));
	}
	
	
	void BuyNow(tk2dButton evt)
	{
		Unibiller.initiatePurchase (PlayerPrefs.GetString("offerid"),string.Empty);
		// The popup closes as soon as the purchase is started, without waiting for its outcome.
		Destroy (gameObject);
	}
	void CloseNow(tk2dButton evt)
	{
		Destroy (gameObject);

	}
	
	/// <summary>
	/// Returns seconds since 1970 UTC, cast to int.
	/// </summary>
	private static int GetUnixTime() {
		long epochTicks = new System.DateTime(1970, 1, 1).Ticks;
		long unixTime = ((System.DateTime.UtcNow.Ticks - epochTicks) / System.TimeSpan.TicksPerSecond);
		return (int) unixTime;
	}
	
}
