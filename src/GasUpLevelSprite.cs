/*
 * Fuel upgrade tile for the car selection page. It shows the selected car's fuel level and next
 * price, and on press opens a one-entry module board whose tap buys the next level. Fresh loads
 * the car from Main's car selector, and it must run before the tap handler because cardata is only
 * assigned there.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class GasUpLevelSprite : UpLevelSpriteCtrl {
	public ModuleBroad broad;
	CarData cardata;
	CarSelectSprite car;
	
	public CarSelectCtrl selectpage;
	
	void Start () {
		GetComponent<tk2dButton>().ButtonDownEvent += OnDown;
		// Parks the board far off-screen until OnDown calls Show.
		broad.transform.localPosition = new Vector3(0,-10000,0);
		broad.list[0].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap0;
		broad.list[0].cancelButton.ButtonPressedEvent += OnCancel0;
	}
	
	void OnCancel0(tk2dButton evt){
		Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
		Fresh ();
	}
	
	void OnTap0(tk2dButton evt){
		// Index nowgasLevel+1 holds the next price, and the last index means fully upgraded. For
		// example, with four prices and level 3, nothing is bought.
		if(cardata.nowgasLevel < cardata.gasLevelMoney.Length - 1){
			if(Main.GetSingle().money >= cardata.gasLevelMoney[cardata.nowgasLevel+1]){
				Main.GetSingle().money -= cardata.gasLevelMoney[cardata.nowgasLevel+1];
				cardata.nowgasLevel ++;
				Main.GetSingle().PlaySoundEffect("money",1.0f,1,0,0);
				Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
			}else{
	    		NeedMoreCash.Show();
	    	}
		}
		// Runs whether or not anything was bought, so the page redraws from the new level and
		// money.
		selectpage.FreshList();
	}
	
	void FreshModule(){
		broad.list[0].SetImage(image.Collection,"fuel",4);
		broad.list[0].SetNoActive(false);
		broad.list[0].infoText.Text = cardata.gasName;
		broad.list[0].uptran.localScale = new Vector3(0,0,0);
		broad.list[0].lockMoneyText.Text = string.Empty;
		broad.list[0].titleText.Text = "Tap to setup";
		broad.list[0].cancelButton.gameObject.transform.localScale = new Vector3(0,0,0);
		
		broad.list[0].SetActive(true);
		broad.list[0].titleText.Text = "Setup";
		broad.list[0].cancelButton.gameObject.transform.localScale = new Vector3(0,0,0);
		
		broad.list[0].uptran.localScale = new Vector3(1,1,1);
		broad.list[0].SetLevel(cardata.nowgasLevel);
		if(cardata.nowgasLevel < cardata.gasLevelMoney.Length - 1){
			broad.list[0].needMoneyText.Text = "$" + Main.ReturnMoneytxt(cardata.gasLevelMoney[cardata.nowgasLevel+1]);
		}else{
			broad.list[0].needMoneyText.Text = "Full";
		}
		// Highlights the entry, and the tile too if the car is unlocked, when the next level is
		// affordable.
		if(cardata.nowgasLevel + 1< cardata.gasLevelMoney.Length){
			if(Main.GetSingle().money >= cardata.gasLevelMoney[cardata.nowgasLevel+1]){
				broad.list[0].SetOutLineLightColor();
				if(cardata.isUnlock){
					SetBgLight();
				}
			}
		}
	}
	
	void OnDown(tk2dButton evt)
	{
		broad.Show();
	}
	
	public override void Fresh(){
		cardata = Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex].cardata;
		car = Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex];
		
		SetImage(image.Collection,"fuel",4);
		if(cardata.nowgasLevel < cardata.gasLevelMoney.Length - 1){
			SetMoneyText("$" + Main.ReturnMoneytxt(cardata.gasLevelMoney[cardata.nowgasLevel+1]));
		}else{
			SetMoneyText("Full");
		}
		SetLevel(cardata.nowgasLevel);
		SetBgNormal();
		FreshModule();
	}
}
