/*
 * Offers one coin box, whose amount is picked from boxprizes by the current level index. On a
 * press it stores that amount under salecoins and then starts the purchase of IapId.
 */
using UnityEngine;

public class saleitem : MonoBehaviour
{
	public int[] boxprizes;
	public EasyFontTextMesh coins;
	public tk2dButton button;
	public string IapId;

		
	// Use this for initialization
	void Start ()
	{
		button.ButtonPressedEvent += BuyNow;
		// boxprizes must have an entry for every value nowLevel can take.
		coins.Text= Main.ReturnMoneytxt(boxprizes[Main.GetSingle().nowLevel]);
	}


	void BuyNow(tk2dButton evt)
	{
		print("buy now :D");
		PlayerPrefs.SetInt("salecoins",boxprizes[Main.GetSingle().nowLevel]);
		Unibiller.initiatePurchase (IapId,string.Empty);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
