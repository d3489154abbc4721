/*
 * Lets the player buy, upgrade, equip and remove the nitro boost of the car the car-select screen
 * currently shows, and keeps the upgrade tile and its pop-up board in step with that car's data.
 * Fresh must run before any button handler, because it loads cardata and car from Main's car
 * selection. The handlers then change money and the boost fields in place and redraw. Pressing the
 * tile opens the board. The board's main button buys or upgrades, and its cancel button unequips
 * or, in championship, refunds.
 */
using UnityEngine;

public class NosUpLevelSprite : UpLevelSpriteCtrl
{
	public ModuleBroad broad;
	private CarData cardata;
	private CarSelectSprite car;
	public CarSelectCtrl selectpage;

	// Use this for initialization
	void Start ()
	{
		this.GetComponent<tk2dButton> ().ButtonDownEvent += OnDown;
		// Parks the board far below the view until OnDown calls its Show.
		broad.transform.localPosition = new Vector3 (0, -10000, 0);
		broad.list [0].GetComponent<tk2dButton> ().ButtonPressedEvent += OnTap0;
		broad.list [0].cancelButton.ButtonPressedEvent += OnCancel0;
        
	}
	
	/// <summary>
	/// In story and endless modes, cancel only unequips and keeps the levels already bought. In
	/// championship it refunds every level bought, indices 0 through nowboostLevel, and resets the
	/// boost to unbought: prices 100, 200 and 300 at level 2 give back 600.
	/// </summary>
	private void OnCancel0 (tk2dButton evt)
	{
		if (Main.GetSingle ().mode == Main.STORY || Main.GetSingle ().mode == Main.ENDLESS) {
			cardata.boostEquip = false;
			Main.GetSingle ().PlaySoundEffect ("instal", 1.0f, 1.0f, 0.0f, 0.0f);
		}
		if (Main.GetSingle ().mode == Main.CHAMPIONSHIP) {
			if(cardata.boostUnlock)
			{
				
				for(int i=0;i<=cardata.nowboostLevel;i++)
				{
					Main.GetSingle().money+=cardata.boostLevelMoney[i];
				}
				cardata.boostUnlock=false;
				cardata.boostEquip = false;	
				cardata.nowboostLevel=0;
				Main.GetSingle ().PlaySoundEffect ("money", 1.0f, 1.0f, 0.0f, 0.0f);
				Main.GetSingle ().PlaySoundEffect ("instal", 1.0f, 1.0f, 0.0f, 0.0f);
			}
		}
		
		// Redraws both the tile and the board after the change.
		Fresh ();
	}
	
	/// <summary>
	/// The first tap buys level 0 for boostLevelMoney[0] and equips it. Later taps on an equipped
	/// boost buy the next level at boostLevelMoney[level + 1] up to the last index; at the last
	/// level a tap does nothing. A bought but unequipped boost is re-equipped for free.
	/// </summary>
	private void OnTap0 (tk2dButton evt)
	{
		if (!cardata.boostUnlock) {
			if (Main.GetSingle ().money >= cardata.boostLevelMoney [0]) {
				Main.GetSingle ().money -= cardata.boostLevelMoney [0];
				cardata.boostEquip = true;
				cardata.boostUnlock = true;
				Main.GetSingle ().PlaySoundEffect ("money", 1.0f, 1.0f, 0.0f, 0.0f);
				Main.GetSingle ().PlaySoundEffect ("instal", 1.0f, 1.0f, 0.0f, 0.0f);
			} else {
				NeedMoreCash.Show ();
			}
		} else {
			if (cardata.boostEquip) {
				if (cardata.nowboostLevel < cardata.boostLevelMoney.Length - 1) {
					if (Main.GetSingle ().money >= cardata.boostLevelMoney [cardata.nowboostLevel + 1]) {
						Main.GetSingle ().money -= cardata.boostLevelMoney [cardata.nowboostLevel + 1];
						cardata.nowboostLevel++;
						Main.GetSingle ().PlaySoundEffect ("money", 1.0f, 1.0f, 0.0f, 0.0f);
						Main.GetSingle ().PlaySoundEffect ("instal", 1.0f, 1.0f, 0.0f, 0.0f);
					} else {
						NeedMoreCash.Show ();
					}
				}
			} else {
				cardata.boostEquip = true;
				Main.GetSingle ().PlaySoundEffect ("instal", 1.0f, 1.0f, 0.0f, 0.0f);
			}
		}
		// Only the car list is refreshed here; the tile and board redraw when Fresh next runs.
		selectpage.FreshList ();
	}
	
	/// <summary>
	/// Draws the board's single entry: locked with a price while unbought, a setup prompt once
	/// bought, and level, next price and cancel button while equipped. The outline lights whenever
	/// the next purchase is affordable, and the background too if the car itself is unlocked.
	/// </summary>
	private void FreshModule ()
	{
		broad.list [0].SetImage (car.wheels [0].Collection, "nos", 4);
		if (cardata.boostUnlock) {
			broad.list [0].SetNoActive (false);
			broad.list [0].infoText.Text = cardata.boostName;
			broad.list [0].uptran.localScale = new Vector3 (0, 0, 0);
			broad.list [0].lockMoneyText.Text = string.Empty;
			broad.list [0].titleText.Text = "Tap to setup";
			broad.list [0].cancelButton.gameObject.transform.localScale = new Vector3 (0, 0, 0);

		} else {
			broad.list [0].SetLock ();
			if (cardata.nowboostLevel < cardata.boostLevelMoney.Length - 1) {
				// Shows the price at the current level index; a championship refund resets that
				// index to 0.
				broad.list [0].lockMoneyText.Text = "$" + Main.ReturnMoneytxt (cardata.boostLevelMoney [cardata.nowboostLevel]);
			} else {
				broad.list [0].lockMoneyText.Text = string.Empty;
			}
			broad.list [0].infoText.Text = cardata.boostName;
			broad.list [0].uptran.localScale = new Vector3 (0, 0, 0);
			broad.list [0].cancelButton.gameObject.transform.localScale = new Vector3 (0, 0, 0);
			
			if (Main.GetSingle ().money >= cardata.boostLevelMoney [0]) {
				broad.list [0].SetOutLineLightColor ();
				if (cardata.isUnlock) {
					SetBgLight ();
				}
			}
		}
        
		// Runs after either branch above, so for an equipped boost it overrides the title and
		// brings back the cancel button and upgrade marker hidden there.
		if (cardata.boostEquip) {

			broad.list [0].SetActive (true);
			broad.list [0].titleText.Text = "Setup";
			broad.list [0].cancelButton.gameObject.transform.localScale = new Vector3 (1, 1, 1);
			broad.list [0].uptran.localScale = new Vector3 (1, 1, 1);
			broad.list [0].SetLevel (cardata.nowboostLevel);
			if (cardata.nowboostLevel < cardata.boostLevelMoney.Length - 1) {
				broad.list [0].needMoneyText.Text = "$" + Main.ReturnMoneytxt (cardata.boostLevelMoney [cardata.nowboostLevel + 1]);
			} else {
				broad.list [0].needMoneyText.Text = "Full";
			}
            
			// The bounds check comes first so a fully upgraded boost never indexes past the price
			// array.
			if (cardata.nowboostLevel + 1 < cardata.boostLevelMoney.Length && Main.GetSingle ().money >= cardata.boostLevelMoney [cardata.nowboostLevel + 1]) {
				broad.list [0].SetOutLineLightColor ();
				if (cardata.isUnlock) {
					SetBgLight ();
				}
			}
		}
	}
	
	private void OnDown (tk2dButton evt)
	{
		broad.Show ();
	}
	
	/// <summary>
	/// Reloads cardata and car from the selected index on every call, so it also serves when the
	/// selection changes. The tile shows price[0] while unbought, otherwise the next level's price,
	/// and "Full" at the last index, e.g. level 2 of three prices. Level -1 marks an unequipped
	/// boost.
	/// </summary>
	public override void Fresh ()
	{
		cardata = Main.GetSingle ().carselect.cars [Main.GetSingle ().carselect.nowIndex].cardata;
		car = Main.GetSingle ().carselect.cars [Main.GetSingle ().carselect.nowIndex];
		SetImage (car.wheels [0].Collection, "nos", 4);
		if (cardata.nowboostLevel < cardata.boostLevelMoney.Length - 1) {
			if (cardata.nowboostLevel == 0 && !cardata.boostUnlock) {
				SetMoneyText ("$" + Main.ReturnMoneytxt (cardata.boostLevelMoney [0]));
			} else {
				SetMoneyText ("$" + Main.ReturnMoneytxt (cardata.boostLevelMoney [cardata.nowboostLevel + 1]));
			}
		} else {
			SetMoneyText ("Full");
		}
		if (cardata.boostEquip) {
			SetLevel (cardata.nowboostLevel);
		} else {
			SetLevel (-1);
			SetImage (car.wheels [0].Collection, "nos", 4);
		}
		SetBgNormal ();
		// The car sprite takes the equip state before the board is redrawn.
		car.SetBoost (cardata.boostEquip);
		FreshModule ();
	}
}
