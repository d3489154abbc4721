using UnityEngine;

/// <summary>
/// The lock on a car that is not bought yet ("carlock" prefab): it shows the price, and its button buys the car.
/// </summary>
public class CarLock : MonoBehaviour {
	public tk2dButton button;
	public EasyFontTextMesh moneyText;
	int money;
	CarData cardata;

	void Start () {
		button.ButtonPressedEvent += OnBuy;
	}

	public void Init(int money,CarData cardata)
	{
		this.money = money;
		this.cardata = cardata;
		moneyText.Text = "$"+Main.ReturnMoneytxt(money);
	}

	void OnBuy(tk2dButton evt)
	{
		if(Main.GetSingle().money >= money)
		{
			Main.GetSingle().money -= money;
			cardata.isUnlock = true;
			Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
			Destroy(gameObject);
			Main.GetSingle().carselect.FreshList();
		}else{
			NeedMoreCash.Show();
		}
	}
}
