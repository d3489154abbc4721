/*
 * Gearbox upgrade tile with a three-entry module board, one entry per gearbox level. In story and
 * endless modes each level is bought once at its own price and can then be reselected for free. In
 * championship mode a tap swaps levels instead, refunding the installed level's price and charging
 * the new one. Fresh reads the selected car from Main's car selector and must have run first,
 * since the tap handlers use the cardata it assigns.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class GearboxUpLevelSprite : UpLevelSpriteCtrl {
	public ModuleBroad broad;
	CarData cardata;

	public CarSelectCtrl selectpage;

	void Start () {
		GetComponent<tk2dButton>().ButtonDownEvent += OnDown;
		// Parks the board far off-screen until OnDown calls Show.
		broad.transform.localPosition = new Vector3(0,-10000,0);
		broad.list[0].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap0;
		broad.list[1].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap1;
		broad.list[2].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap2;
	}
	
	void OnTap0(tk2dButton evt){
		if(Main.GetSingle().mode == Main.STORY || Main.GetSingle().mode == Main.ENDLESS){
			// The first purchase charges the price and installs the level; if it is already owned,
			// the tap reinstalls it without charging.
			if(!cardata.gearboxLevelUnlock[0]){
				if(Main.GetSingle().money >= cardata.gearboxLevelMoney[0]){
					Main.GetSingle().money -= cardata.gearboxLevelMoney[0];
					cardata.nowgearboxLevel = 0;
					cardata.gearboxLevelUnlock[0] = true;
					Main.GetSingle().PlaySoundEffect("money",1.0f,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
				}else{
		    		NeedMoreCash.Show();
		    	}
		    }else{
		    	cardata.nowgearboxLevel = 0;
		    	Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
		    }
		}
	   	// Championship swap: it passes only when the refund plus money strictly exceeds the new
	   	// price. Example: installed level costs 100, money is 50 and level 0 costs 120, so 150 >
	   	// 120 and money becomes 50 + 100 - 120 = 30. It locks levels 1 and 2, then unlocks level 0
	   	// and the chosen level, so only those two stay owned.
	   	if(Main.GetSingle().mode == Main.CHAMPIONSHIP){
	    	if(cardata.gearboxLevelMoney[cardata.nowgearboxLevel] + Main.GetSingle().money > cardata.gearboxLevelMoney[0]){
	    		cardata.gearboxLevelUnlock[0] = true;
	    		cardata.gearboxLevelUnlock[1] = false;
	    		cardata.gearboxLevelUnlock[2] = false;
	    		Main.GetSingle().money += cardata.gearboxLevelMoney[cardata.nowgearboxLevel];
	    		Main.GetSingle().money -= cardata.gearboxLevelMoney[0];
	    		cardata.nowgearboxLevel = 0;
	    		cardata.gearboxLevelUnlock[0] = true;
	    		Main.GetSingle().PlaySoundEffect("money",1.0f,1,0,0);
	    		Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
	    	}
	    }
		selectpage.FreshList();
	}
	
	void OnTap1(tk2dButton evt){
		if(Main.GetSingle().mode == Main.STORY || Main.GetSingle().mode == Main.ENDLESS){
			if(!cardata.gearboxLevelUnlock[1]){
				if(Main.GetSingle().money >= cardata.gearboxLevelMoney[1]){
					Main.GetSingle().money -= cardata.gearboxLevelMoney[1];
					cardata.nowgearboxLevel = 1;
					cardata.gearboxLevelUnlock[1] = true;
					Main.GetSingle().PlaySoundEffect("money",1.0f,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
				}else{
		    		NeedMoreCash.Show();
		    	}
		    }else{
		    	cardata.nowgearboxLevel = 1;
		    	Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
		    }
		}
	    if(Main.GetSingle().mode == Main.CHAMPIONSHIP){
	    	// Same swap as in OnTap0, targeting level 1.
	    	if(cardata.gearboxLevelMoney[cardata.nowgearboxLevel] + Main.GetSingle().money > cardata.gearboxLevelMoney[1]){
	    		cardata.gearboxLevelUnlock[0] = true;
	    		cardata.gearboxLevelUnlock[1] = false;
	    		cardata.gearboxLevelUnlock[2] = false;
	    		Main.GetSingle().money += cardata.gearboxLevelMoney[cardata.nowgearboxLevel];
	    		Main.GetSingle().money -= cardata.gearboxLevelMoney[1];
	    		cardata.nowgearboxLevel = 1;
	    		cardata.gearboxLevelUnlock[1] = true;
	    		Main.GetSingle().PlaySoundEffect("money",1.0f,1,0,0);
	    		Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
	    	}
	    }
		selectpage.FreshList();
	}
	
	void OnTap2(tk2dButton evt){
		if(Main.GetSingle().mode == Main.STORY || Main.GetSingle().mode == Main.ENDLESS){
			if(!cardata.gearboxLevelUnlock[2]){
				// Level 2 can only be bought once level 1 is owned; otherwise the tap returns at
				// once, without even a page refresh.
				if(cardata.gearboxLevelUnlock[1] == false){
					return;
				}
				if(Main.GetSingle().money >= cardata.gearboxLevelMoney[2]){
					Main.GetSingle().money -= cardata.gearboxLevelMoney[2];
					cardata.nowgearboxLevel = 2;
					cardata.gearboxLevelUnlock[2] = true;
					Main.GetSingle().PlaySoundEffect("money",1.0f,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
				}else{
		    		NeedMoreCash.Show();
		    	}
		    }else{
		    	cardata.nowgearboxLevel = 2;
		    	Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
		    }
		}
	    if(Main.GetSingle().mode == Main.CHAMPIONSHIP){
	    	// Same swap as in OnTap0, targeting level 2.
	    	if(cardata.gearboxLevelMoney[cardata.nowgearboxLevel] + Main.GetSingle().money > cardata.gearboxLevelMoney[2]){
	    		cardata.gearboxLevelUnlock[0] = true;
	    		cardata.gearboxLevelUnlock[1] = false;
	    		cardata.gearboxLevelUnlock[2] = false;
	    		Main.GetSingle().money += cardata.gearboxLevelMoney[cardata.nowgearboxLevel];
	    		Main.GetSingle().money -= cardata.gearboxLevelMoney[2];
	    		cardata.nowgearboxLevel = 2;
	    		cardata.gearboxLevelUnlock[2] = true;
	    		Main.GetSingle().PlaySoundEffect("money",1.0f,1,0,0);
	    		Main.GetSingle().PlaySoundEffect("instal",1.0f,1,0,0);
	    	}
	    }
		selectpage.FreshList();
	}
	
	void FreshModule(){
		broad.list[0].SetImage(image.Collection,"s1",5);
		broad.list[1].SetImage(image.Collection,"s2",5);
		broad.list[2].SetImage(image.Collection,"s3",5);

		// Owned levels show their name with the lock price cleared. Unowned ones are locked and
		// show their price; they are highlighted, along with the tile if the car is unlocked, when
		// the level below is owned and money strictly exceeds the price.
		for(int i = 0;i < cardata.gearboxLevelUnlock.Length;i ++){
			if(cardata.gearboxLevelUnlock[i]){
				broad.list[i].SetNoActive(false);
				broad.list[i].infoText.Text = cardata.gearboxLevelName[i];
				broad.list[i].uptran.localScale = new Vector3(0,0,0);
				broad.list[i].lockMoneyText.Text = string.Empty;
				broad.list[i].titleText.Text = "Tap to setup";
			}else{
				broad.list[i].SetLock();
				broad.list[i].lockMoneyText.Text = "$" + Main.ReturnMoneytxt(cardata.gearboxLevelMoney[i]);
				broad.list[i].infoText.Text = cardata.gearboxLevelName[i];
				broad.list[i].uptran.localScale = new Vector3(0,0,0);
				if(cardata.gearboxLevelUnlock[i-1] == true && Main.GetSingle().money > cardata.gearboxLevelMoney[i]){
					broad.list[i].SetOutLineLightColor();
					if(cardata.isUnlock){
						SetBgLight();
					}
				}
			}
		}
		// The installed level is marked active last, overriding whatever the loop set for it.
		broad.list[cardata.nowgearboxLevel].SetActive(true);
		broad.list[cardata.nowgearboxLevel].titleText.Text = "Setup";
	}
	
	void OnDown(tk2dButton evt)
	{
		broad.Show();
	}
	
	public override void Fresh(){

		cardata = Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex].cardata;
		// The tile icon follows the installed level; values outside 0 to 2 leave the image
		// unchanged.
		switch(cardata.nowgearboxLevel){
		case 0:
			SetImage(image.Collection,"s1",5);
			break;
		case 1:
			SetImage(image.Collection,"s2",5);
			break;
		case 2:
			SetImage(image.Collection,"s3",5);
			break;
		}
		// The price shown is for the first unowned level among 1 and 2, checked in that order, or
		// Full when both are owned.
		if(!cardata.gearboxLevelUnlock[1]){
			SetMoneyText("$" + Main.ReturnMoneytxt(cardata.gearboxLevelMoney[1]));
		}else if(!cardata.gearboxLevelUnlock[2]){
			SetMoneyText("$" + Main.ReturnMoneytxt(cardata.gearboxLevelMoney[2]));
		}else{
			SetMoneyText("Full");
		}
		SetLevel(cardata.nowgearboxLevel);
		SetBgNormal();
		FreshModule();
	}
}
