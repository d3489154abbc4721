/*
 * Drives the saw-weapon upgrade tile for the currently selected car. Tapping the tile reveals a
 * two-slot board, and each slot buys, equips or removes one weapon level stored in that car's
 * CarData. Story and endless modes keep bought levels unlocked and let the player switch between
 * them freely. Championship swaps one level for another and refunds the price of the level it
 * replaces. The tap and cancel handlers read cardata, which is only assigned in Fresh, so Fresh
 * has to have run first; it redraws the tile and then calls FreshModule for the board.
 */
using UnityEngine;

public class SawUpLevelSprite : UpLevelSpriteCtrl {
	public ModuleBroad broad;
	public tk2dSpriteCollectionData data;
	/// <summary>
	/// Selected car's data, set only in Fresh and null until Fresh first runs.
	/// </summary>
	CarData cardata;
	public CarSelectCtrl selectpage;
	// Use this for initialization
	void Start () {
		GetComponent<tk2dButton>().ButtonDownEvent+=OnDown;

		// Parks the board far below view until OnDown calls broad.Show.
		broad.transform.localPosition=new Vector3(0,-10000,0);
		// Slot index matches the level index used in weaponUnlock and weaponLevelMoney: slot 0 is
		// level 0 and slot 1 is level 1.
		broad.list[0].GetComponent<tk2dButton>().ButtonPressedEvent+=OnTap0;
		broad.list[1].GetComponent<tk2dButton>().ButtonPressedEvent+=OnTap1;
		broad.list[0].cancelButton.ButtonPressedEvent+=OnCancel0;
		broad.list[1].cancelButton.ButtonPressedEvent+=OnCancel1;
	}
	
	/// <summary>
	/// Acts on nowweaponLevel rather than on the slot pressed, so OnCancel1 behaves identically. In
	/// story and endless the level stays unlocked. In championship it is relocked and refunded, so
	/// a level priced 5000 puts 5000 back into money.
	/// </summary>
	void OnCancel0(tk2dButton evt)
	{
		if(Main.GetSingle().mode==Main.STORY||Main.GetSingle().mode==Main.ENDLESS){
			cardata.weaponEquip=false;

			Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
		}
		if(Main.GetSingle().mode==Main.CHAMPIONSHIP){
			cardata.weaponEquip=false;
			cardata.weaponUnlock[cardata.nowweaponLevel]=false;
			Main.GetSingle().money+=cardata.weaponLevelMoney[cardata.nowweaponLevel];

			Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
		}
		// Redraws the tile and the board so the cancel button and the pips reflect the unequip.
		Fresh();
	}
	
	void OnCancel1(tk2dButton evt)
	{
		if(Main.GetSingle().mode==Main.STORY||Main.GetSingle().mode==Main.ENDLESS){
			cardata.weaponEquip=false;
		
			Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
		}
		if(Main.GetSingle().mode==Main.CHAMPIONSHIP){
			cardata.weaponEquip=false;
			cardata.weaponUnlock[cardata.nowweaponLevel]=false;
			Main.GetSingle().money+=cardata.weaponLevelMoney[cardata.nowweaponLevel];
			Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
		}
		Fresh();
	}
	
	/// <summary>
	/// In story and endless, a locked level 0 is bought only when money is at least its price, and
	/// otherwise NeedMoreCash is shown. An unlocked level is simply equipped with no charge.
	/// </summary>
	void OnTap0(tk2dButton evt){
		if(Main.GetSingle().mode==Main.STORY||Main.GetSingle().mode==Main.ENDLESS){
			if(!cardata.weaponUnlock[0])
			{
				if(Main.GetSingle().money>=cardata.weaponLevelMoney[0]){
					
					Main.GetSingle().money-=cardata.weaponLevelMoney[0];
					cardata.nowweaponLevel=0;
					cardata.weaponUnlock[0]=true;
					Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
					cardata.weaponEquip=true;
				}else{
					NeedMoreCash.Show();
				}
			}else{
				cardata.nowweaponLevel=0;
				
				Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
				cardata.weaponEquip=true;
			}
		}
		// Championship owns one level at a time, and the equipped level's price counts as a
		// trade-in. For example, with money 1000, current price 3000 and level 0 price 2500: 4000
		// > 2500, so money becomes 1000+3000-2500 = 1500. The test is strict, so an exact match
		// fails silently.
		if(Main.GetSingle().mode==Main.CHAMPIONSHIP){
			if(cardata.weaponEquip){
				if(Main.GetSingle().money+cardata.weaponLevelMoney[cardata.nowweaponLevel]>cardata.weaponLevelMoney[0]){
					cardata.weaponEquip=true;
					cardata.weaponUnlock[cardata.nowweaponLevel]=false;
					Main.GetSingle().money+=cardata.weaponLevelMoney[cardata.nowweaponLevel];
					Main.GetSingle().money-=cardata.weaponLevelMoney[0];
					Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
					cardata.weaponUnlock[0]=true;
					cardata.nowweaponLevel=0;
				}
			
			}else{
				// With nothing equipped, only cash counts, and it must again be strictly more than
				// the price.
				if(Main.GetSingle().money>cardata.weaponLevelMoney[0])
				{
					cardata.weaponEquip=true;
					cardata.weaponUnlock[cardata.nowweaponLevel]=false;
					cardata.weaponUnlock[0]=true;
					Main.GetSingle().money-=cardata.weaponLevelMoney[0];
					Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
					cardata.nowweaponLevel=0;
				}
			}
		}
		// Only the selection list is refreshed here; the tile itself is not redrawn by this
		// handler.
		selectpage.FreshList();
	}
	
	void OnTap1(tk2dButton evt){
		if(Main.GetSingle().mode==Main.STORY||Main.GetSingle().mode==Main.ENDLESS){
			// Level 1 can be bought only after level 0 is unlocked. Otherwise the tap does nothing
			// and shows no cash message.
			if(!cardata.weaponUnlock[1])
			{
				if(cardata.weaponUnlock[0])
				{
					if(Main.GetSingle().money>=cardata.weaponLevelMoney[1]){
						
						Main.GetSingle().money-=cardata.weaponLevelMoney[1];
						cardata.nowweaponLevel=1;
						cardata.weaponUnlock[1]=true;
						Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
						Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
						cardata.weaponEquip=true;
					}else{
						NeedMoreCash.Show();
					}
				}
			}else{
				cardata.nowweaponLevel=1;
				
				Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
				cardata.weaponEquip=true;
			}
		}
		if(Main.GetSingle().mode==Main.CHAMPIONSHIP){
			if(cardata.weaponEquip){
				if(Main.GetSingle().money+cardata.weaponLevelMoney[cardata.nowweaponLevel]>cardata.weaponLevelMoney[1]){
					cardata.weaponEquip=true;
					cardata.weaponUnlock[cardata.nowweaponLevel]=false;
					Main.GetSingle().money+=cardata.weaponLevelMoney[cardata.nowweaponLevel];
					Main.GetSingle().money-=cardata.weaponLevelMoney[1];
					Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
					cardata.weaponUnlock[1]=true;
					cardata.nowweaponLevel=1;
				}
				
			}else{
				if(Main.GetSingle().money>cardata.weaponLevelMoney[1])
				{
					cardata.weaponEquip=true;
					cardata.weaponUnlock[cardata.nowweaponLevel]=false;
					Main.GetSingle().money-=cardata.weaponLevelMoney[1];
					Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
					Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
					cardata.weaponUnlock[1]=true;
					cardata.nowweaponLevel=1;
				}
			}
		}
		
		selectpage.FreshList();
	}
	
	/// <summary>
	/// Sets the slot images first: slot 0 from the car's wheel collection and slot 1 from data as
	/// carName+"saw". It then styles each slot by its unlock state, and last marks the equipped
	/// slot.
	/// </summary>
	void FreshModule(){
		broad.list[0].SetImage(Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex].wheels[0].Collection,"saw1",4);
		broad.list[1].SetImage(data,cardata.carName+"saw",4);
		for(int i=0;i<cardata.weaponUnlock.Length;i++){
			if(cardata.weaponUnlock[i]){
			
				broad.list[i].SetNoActive(false);
				broad.list[i].infoText.Text=cardata.weaponLevelName[i];
				broad.list[i].uptran.localScale=new Vector3(0,0,0);
				broad.list[i].lockMoneyText.Text=string.Empty;
				broad.list[i].titleText.Text="Tap to Setup";
				broad.list[i].cancelButton.gameObject.transform.localScale=new Vector3(0,0,0);
			}else{
				// Locked slot: shows its price and outlines itself when affordable (strictly more
				// money than the price). For slots after the first, the previous level must also
				// be unlocked.
				broad.list[i].SetLock();
				broad.list[i].lockMoneyText.Text="$"+Main.ReturnMoneytxt(cardata.weaponLevelMoney[i]);
				broad.list[i].infoText.Text=cardata.weaponLevelName[i];
				broad.list[i].uptran.localScale=new Vector3(0,0,0);
				broad.list[i].cancelButton.gameObject.transform.localScale=new Vector3(0,0,0);
				if(i>0){
					if(cardata.weaponUnlock[i-1]){
						
						if(Main.GetSingle().money>cardata.weaponLevelMoney[i])
						{
							broad.list[i].SetOutLineLightColor();
						
							// The tile background lights only if the car itself is unlocked.
							if(cardata.isUnlock)
							{
								SetBgLight();	
							}
						}
					}
				}else{
					
					if(Main.GetSingle().money>cardata.weaponLevelMoney[i])
					{
						broad.list[i].SetOutLineLightColor();
					
						if(cardata.isUnlock)
						{
							SetBgLight();	
						}
					}
				}
			}
		}
		// Runs after the loop so it overrides the equipped slot's styling and reveals its cancel
		// button, which the loop hides with scale 0.
		if(cardata.weaponEquip)
		{
			broad.list[cardata.nowweaponLevel].SetActive(true);
			broad.list[cardata.nowweaponLevel].titleText.Text="Instal";
			broad.list[cardata.nowweaponLevel].cancelButton.gameObject.transform.localScale=new Vector3(1,1,1);
			
			
		}
	}
	void OnDown(tk2dButton evt)
	{
		
		broad.Show();
	}
	
	public override void Fresh ()
	{
		cardata=Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex].cardata;
		CarSelectSprite carselect=Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex];
		// Values other than 0 and 1 leave the image and the weapon unchanged here.
		switch(cardata.nowweaponLevel)
		{
		case 0:
			SetImage(carselect.wheels[0].Collection,"saw1",4);
			carselect.SetWeapon(0);
			break;
		case 1:
			SetImage(data,cardata.carName+"saw",4);
			carselect.SetWeapon(1);
			break;
		}
		// Shows the price of the first still-locked level, checking 0 then 1, or "Full" once both
		// are unlocked.
		if(!cardata.weaponUnlock[0])
			{
				SetMoneyText("$"+Main.ReturnMoneytxt(cardata.weaponLevelMoney[0]));
			}else if(!cardata.weaponUnlock[1])
			{
				SetMoneyText("$"+Main.ReturnMoneytxt(cardata.weaponLevelMoney[1]));
			}else{
				SetMoneyText("Full");
			}
		if(cardata.weaponEquip){
			SetLevel(cardata.nowweaponLevel);
		}
		else
		{
			// -1 darkens every pip, and the car falls back to the default saw image with
			// SetWeapon(-1).
			SetLevel(-1);
			SetImage(carselect.wheels[0].Collection,"saw1",4);
			carselect.SetWeapon(-1);
		}
		// The background is hidden before FreshModule runs, because FreshModule may light it again
		// through SetBgLight.
		SetBgNormal();		
		FreshModule();
	}
}
