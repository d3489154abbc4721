/*
 * Shows a timed sale offer and buys it on a button press. The cost texts, coin amount and end time
 * all come from PlayerPrefs, and the purchase uses the offer id stored under offerid. Each frame
 * it redraws the remaining seconds, which is the stored end time minus the current Unix time. Once
 * that value goes negative, the object destroys itself and the end-time key is deleted.
 */
using UnityEngine;

public class sale : MonoBehaviour
{

	public EasyFontTextMesh cost;
	public EasyFontTextMesh costvan;
	public EasyFontTextMesh time;
	public EasyFontTextMesh coins;


	public tk2dButton button;

	// Use this for initialization
	void Start ()
	{

		time.Text= Main.ReturnTimeS(PlayerPrefs.GetInt ("saletime")-GetUnixTime());
		cost.Text= PlayerPrefs.GetString("salecost");
		costvan.Text= PlayerPrefs.GetString("salecostvan");
		coins.Text=Main.ReturnMoneytxt(PlayerPrefs.GetInt ("salecoins"));
				

		button.ButtonPressedEvent += BuyNow;
	}


	void BuyNow(tk2dButton evt)
	{
		Unibiller.initiatePurchase (PlayerPrefs.GetString("offerid"),string.Empty);
	}

	private static int GetUnixTime() {
		long epochTicks = new System.DateTime(1970, 1, 1).Ticks;
		// Ticks are 100-nanosecond units, so dividing the tick difference by TicksPerSecond gives
		// whole seconds since 1970, truncated.
		long unixTime = ((System.DateTime.UtcNow.Ticks - epochTicks) / System.TimeSpan.TicksPerSecond);
		return (int) unixTime;
	}
	
	void Update ()
	{

		// A missing saletime key reads as 0, which makes the difference negative, so the offer is
		// removed on its first frame.
		if (PlayerPrefs.GetInt ("saletime") - GetUnixTime () < 0) {
			Destroy(gameObject);
			PlayerPrefs.DeleteKey("saletime");
				}else{
			time.Text= Main.ReturnTimeS(PlayerPrefs.GetInt ("saletime")-GetUnixTime());
		}
	}
}
