/*
 * Drives the gun upgrade tile for the car currently picked in the car selector, plus its popup
 * board of one module. Fresh reads the car and its CarData from the selector and redraws the tile,
 * then FreshModule redraws the board module. Taps on the module buy, equip or level the gun, and
 * cancel unequips it (or, in championship, refunds it), all by changing the shared cardata. The
 * handlers use cardata, so Fresh must have run before any tap arrives.
 */
using UnityEngine;

/// <summary>
/// Gun upgrade tile for the currently selected car. Its popup board holds a single module,
/// list[0], which drives buying, levelling, equipping and refunds.
/// </summary>
public class GunUpLevelSprite : UpLevelSpriteCtrl
{


	public ModuleBroad broad;
	/// <summary>
	/// Set only by Fresh; until then it is null and the tap and cancel handlers would fail.
	/// </summary>
	private CarData cardata;
	private CarSelectSprite car;
	public CarSelectCtrl selectpage;

	void Start()
	{
		GetComponent<tk2dButton>().ButtonDownEvent += OnDown;
		// Parks the board far off screen; broad.Show is what later brings it into view.
		broad.transform.localPosition = new Vector3(0,-10000,0);
		broad.list[0].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap0;
		broad.list[0].cancelButton.ButtonPressedEvent += OnCancel0;

		
	}
	/// <summary>
	/// Story and endless only unequip the gun, keeping its level and unlock. Championship sells it
	/// back at the full price of every level bought, then calls Fresh to redraw.
	/// </summary>
	void OnCancel0(tk2dButton evt)
	{
		if(Main.GetSingle().mode == Main.STORY || Main.GetSingle().mode == Main.ENDLESS)
		{
			cardata.gunEquip = false;
			Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
		}
		if(Main.GetSingle().mode == Main.CHAMPIONSHIP)
		{
			//check if is unlocked
			if(cardata.gunUnlock)
			{
				//add money first

				// The tank's gun comes with it, so its level 0 was never paid and is not refunded.
				for (int i = cardata.carName=="tank" ? 1 : 0; i <= cardata.nowgunLevel; i++)
				{
					// With costs {100,200,300} and nowgunLevel 2 this refunds 600; for the tank it
					// refunds 500.
					Main.GetSingle().money+=cardata.gunLevelMoney[i];
				}
				cardata.gunUnlock = false;
				cardata.gunEquip = false;
				if(cardata.carName=="tank")
				{
					// The tank keeps its gun unlocked and equipped, dropping back to level 0.
					cardata.gunUnlock = true;
					cardata.gunEquip = true;
    
				}
				cardata.nowgunLevel= 0;
				Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
				Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
			}

		}
		Fresh();
	}

	/// <summary>
	/// Picks one of three actions: buy at gunLevelMoney[0] when locked, level up when equipped, or
	/// equip for free when unlocked but unequipped.
	/// </summary>
	void OnTap0(tk2dButton evt)
	{
		if (!cardata.gunUnlock)
		{
			if(Main.GetSingle().money >= cardata.gunLevelMoney[0])
			{
				Main.GetSingle().money-= cardata.gunLevelMoney[0];
				cardata.gunEquip = true;
				cardata.gunUnlock = true;
				Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
				Main.GetSingle().PlaySoundEffect("instal", 1 , 1, 0, 0);
			}
			else
			{
				NeedMoreCash.Show();
			}
			
		}
		else if(cardata.gunEquip)
		{
			// The last index of gunLevelMoney is the top level; with 4 prices, level 3 is full and
			// a tap does nothing.
			if(cardata.nowgunLevel < cardata.gunLevelMoney.Length-1)
			{
				if(Main.GetSingle().money >= cardata.gunLevelMoney[cardata.nowgunLevel+1])
				{
				Main.GetSingle().money-= cardata.gunLevelMoney[cardata.nowgunLevel+1];
				cardata.nowgunLevel+=1;
				Main.GetSingle().PlaySoundEffect("money",1,1,0,0);
				Main.GetSingle().PlaySoundEffect("instal", 1 , 1, 0, 0);
				}
				else
				{
					NeedMoreCash.Show();
				}
			}
			else
			{
				
			}
		}
		else
		{
			cardata.gunEquip = true;
			Main.GetSingle().PlaySoundEffect("instal",1,1,0,0);
		}
		// Redraws the selection list after any branch, including a failed purchase.
		selectpage.FreshList();
	}

	/// <summary>
	/// The unlocked and locked branches set up the module first, and the gunEquip block then
	/// overrides the title, the cancel button and the upgrade panel.
	/// </summary>
	void FreshModule()
	{
		broad.list[0].SetImage(car.wheels[0].Collection,"gun",4f);
		if(cardata.gunUnlock)
		{
			broad.list[0].SetNoActive(false);
			broad.list[0].infoText.Text = cardata.gunName;
			broad.list[0].uptran.localScale = new Vector3(0,0,0);
			broad.list[0].lockMoneyText.Text = string.Empty;
			broad.list[0].titleText.Text = "Tap to setup";
			broad.list[0].cancelButton.gameObject.transform.localScale = new Vector3(0,0,0);
		}
		else
		{
			broad.list[0].SetLock();
			if(cardata.nowgunLevel < cardata.gunLevelMoney.Length-1)
			{
				broad.list[0].lockMoneyText.Text = "$" + Main.ReturnMoneytxt(cardata.gunLevelMoney[cardata.nowgunLevel]);
			}
			else
			{
				broad.list[0].lockMoneyText.Text = string.Empty;
			}
			broad.list[0].infoText.Text = cardata.gunName;
			broad.list[0].uptran.localScale = new Vector3(0,0,0);
			broad.list[0].cancelButton.gameObject.transform.localScale = new Vector3(0,0,0);
			if(Main.GetSingle().money >= cardata.gunLevelMoney[0])
			{
				// Highlights the locked module only when the purchase price is affordable, and
				// also lights the tile's background when the car is unlocked.
				broad.list[0].SetOutLineLightColor();
				if(cardata.isUnlock)
				{
					SetBgLight();
					print("bg light");
				}
			}
		}
		if(cardata.gunEquip)
		{
			broad.list[0].SetActive(true);
			broad.list[0].titleText.Text = "Setup";
			broad.list[0].cancelButton.gameObject.transform.localScale = new Vector3(1,1,1);
			// The tank hides cancel, since its gun can't be removed, except in championship above
			// level 0, where there are paid levels to refund.
			if(cardata.carName == "tank")
			{
				broad.list[0].cancelButton.gameObject.transform.localScale = new Vector3(0,0,0);
				if(Main.GetSingle().mode == Main.CHAMPIONSHIP)
				{
					if(cardata.nowgunLevel >0)
					{
						broad.list[0].cancelButton.gameObject.transform.localScale = new Vector3(1,1,1);
					}
				}
			}
			broad.list[0].uptran.localScale = new Vector3(1,1,1);
			broad.list[0].SetLevel(cardata.nowgunLevel);
			if(cardata.nowgunLevel < cardata.gunLevelMoney.Length-1)
			{
				broad.list[0].needMoneyText.Text = "$" + Main.ReturnMoneytxt(cardata.gunLevelMoney[cardata.nowgunLevel+1]);
			}
			else
			{
				broad.list[0].needMoneyText.Text = "Full";
			}
			
			// Checking the bound first keeps the next-level index inside the array when the gun is
			// at full level.
			if(cardata.nowgunLevel +1 < cardata.gunLevelMoney.Length && Main.GetSingle().money >= cardata.gunLevelMoney[cardata.nowgunLevel+1])
			{
				broad.list[0].SetOutLineLightColor();
				if(cardata.isUnlock)
				{
					SetBgLight();
					print("bg light");
				}
			}
		}
		}

	void OnDown(tk2dButton evt)
	{

		
		broad.Show();

	}
	/// <summary>
	/// Reloads the current car each call, so it follows changes to carselect.nowIndex.
	/// </summary>
	public override void Fresh()
	{
		cardata = Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex].cardata;
		car = Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex];
		SetImage(car.wheels[0].Collection,"gun",4f);
		if(cardata.nowgunLevel < cardata.gunLevelMoney.Length-1)
		{
			// A locked gun at level 0 shows the purchase price; otherwise the price of the next
			// level is shown.
			if(cardata.nowgunLevel == 0 && !cardata.gunUnlock)
			{
				SetMoneyText("$" + Main.ReturnMoneytxt(cardata.gunLevelMoney[0]));
			}
			else
			{
				SetMoneyText("$" + Main.ReturnMoneytxt(cardata.gunLevelMoney[cardata.nowgunLevel+1]));
			}

		}
		else
		{
			SetMoneyText("Full");
		}
		if(cardata.gunEquip)
		{
			SetLevel(cardata.nowgunLevel);
		}
		else
		{
			// Level -1 shows the tile with no level, as the gun isn't fitted.
			SetLevel(-1);
			SetImage(car.wheels[0].Collection,"gun",4f);
		}
		car.SetGun(cardata.gunEquip);
		// Resets the background before FreshModule, which may light it again when something is
		// affordable.
		SetBgNormal();
		FreshModule();
	}

}
