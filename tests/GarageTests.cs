/*
 * Tests for the garage scenes, each opened through Garage.Open with a mode and a starting amount
 * of money. Buttons and tiles are pressed, then Player.Frame or Player.Run advances time. The
 * asserts check the displayed texts, M.money, the current car's CarData and the parts shown on the
 * car. Each buy is traced through its price and the money left after it. Story purchases are
 * final. Championship purchases come from a budget per level and are refunded when a part is
 * removed or swapped.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	[Fact]
	public void CarSelectBrowsesTheCarsAndGoOpensTheNextLevel()
	{
		Garage g = Garage.Open(Main.STORY, 1000);
		CarSelectCtrl c = g.ctrl;
		Assert.Equal("$1,000", c.moneyText.Text);
		// The first car in the list has nothing to its left, so the left button starts hidden.
		Assert.False(Shown(c.leftButton));
		Assert.True(Shown(c.rightButton) && Shown(c.goButton));
		c.rightButton.Press();
		// 1.2 seconds lets the slide to the next car finish. After it, the car strip sits at x =
		// -40.
		Player.Run(1.2f);
		Assert.Equal("truck", g.Now.carName);
		Assert.Equal(-40, c.carsTransform.localPosition.x, 2);
		// The go button is hidden while the current car is the truck.
		Assert.False(Shown(c.goButton));
		Assert.True(Shown(c.leftButton) && Shown(c.rightButton));
		// These two presses would reach index 3 from index 1. The index stays at 2, the last car,
		// and the right button hides.
		c.rightButton.Press();
		c.rightButton.Press();
		Player.Frame();
		Assert.Equal(2, c.nowIndex);
		Assert.False(Shown(c.rightButton));
		c.leftButton.Press();
		c.leftButton.Press();
		// With M.nowLevel at 3, go loads "level4". Two left presses have first brought the
		// selection back to the mini at index 0.
		M.nowLevel = 3;
		c.goButton.Press();
		Player.Run(0.6f);
		Assert.Equal("level4", Application.loadedLevelName);
		Assert.Equal("mini", M.nowcarData.carName);
	}

	[Fact]
	public void MapLeavesForTheMapOrInEndlessForTheTitle()
	{
		// In story mode the map button leads to the map. In endless mode go opens "endless" and
		// the map button goes back to "gamestart".
		Garage.Open(Main.STORY, 1000).ctrl.mapButton.Press();
		Player.Run(0.6f);
		Assert.Equal("map", Application.loadedLevelName);
		Garage g = Garage.Open(Main.ENDLESS, 1000);
		g.ctrl.goButton.Press();
		Player.Run(0.6f);
		Assert.Equal("endless", Application.loadedLevelName);
		Garage.Open(Main.ENDLESS, 1000).ctrl.mapButton.Press();
		Player.Run(0.6f);
		Assert.Equal("gamestart", Application.loadedLevelName);
	}

	[Fact]
	public void ALockedCarIsBoughtWithItsLockOrTheNoticeShows()
	{
		Garage g = Garage.Open(Main.STORY, 60000);
		// Car 0 is already unlocked, so it has no lock and Lock(0) is null.
		Assert.Null(g.Lock(0));
		Assert.Equal("$50,000", g.Lock(1).moneyText.Text);
		g.ctrl.rightButton.Press();
		// Tiles show "n/a" while the selected car is still locked.
		Assert.Equal("n/a", g.gas.moneyText.Text);
		g.Lock(1).button.Press();
		Player.Frame();
		// Buying the lock spends its $50,000, so 60,000 − 50,000 = 10,000 remains. The gas tile
		// then shows its first price and the "money" sound plays.
		Assert.Equal(10000, M.money);
		Assert.True(g.ctrl.cars[1].cardata.isUnlock);
		Assert.Null(g.Lock(1));
		Assert.Equal("$1,000", g.gas.moneyText.Text);
		Assert.Contains(AudioController.Played, a => a.audioID == "money");

		// Car 2 costs more than the 10,000 left. The notice appears, and neither the money nor the
		// lock changes.
		g.Lock(2).button.Press();
		Player.Run(0.6f);
		Assert.True(Shown(g.notice));
		Assert.Equal(10000, M.money);
		Assert.False(g.ctrl.cars[2].cardata.isUnlock);
		g.notice.okButton.Press();
		Player.Run(0.6f);
		Assert.False(Shown(g.notice));
	}

	[Fact]
	public void LeavingSavesTheCarsAndMainForTheNextGarage()
	{
		Garage g = Garage.Open(Main.STORY, 60000);
		g.Lock(1).button.Press();
		// Nitro is tapped while car 0 is still selected. It costs 4,000, so 60,000 − 50,000 −
		// 4,000 leaves 6,000. Moving right and pressing go then saves the state.
		Garage.Tap(g.nos, 0);
		g.ctrl.rightButton.Press();
		g.ctrl.goButton.Press();
		Player.Run(0.6f);

		Restart();
		// The garage reopens with 0 money and M.Load restores the saved values. The money, the
		// index of car 1, its unlock and car 0's nitro all come back.
		g = Garage.Open(Main.STORY, 0);
		M.Load();
		Assert.Equal(6000, M.money);
		Assert.Equal(1, g.ctrl.nowIndex);
		Assert.True(g.ctrl.cars[1].cardata.isUnlock);
		Assert.True(g.ctrl.cars[0].cardata.boostEquip);
		Assert.Null(g.Lock(1));
	}

	[Fact]
	public void TheChampionshipLendsTheLevelsCarWithItsBudgetAndKeepsItsUpgradesPerLevel()
	{
		M.championlevel = 1;
		Garage g = Garage.Open(Main.CHAMPIONSHIP, 0);
		// With championlevel 1 the garage lends the tank, already unlocked, with a 20,000 budget.
		// Browsing and the shop are hidden.
		Assert.Equal("tank", g.Now.carName);
		Assert.True(g.Now.isUnlock);
		Assert.Equal(20000, M.money);
		Assert.False(Shown(g.ctrl.leftButton) || Shown(g.ctrl.rightButton) || Shown(g.ctrl.shopButton));
		Garage.Tap(g.nos, 0);
		g.ctrl.goButton.Press();
		Player.Run(0.6f);
		Assert.Equal("level2", Application.loadedLevelName);
		// Nitro at 4,000 leaves 16,000. This is saved under the level's own key
		// "cp.txt?tag=1money", and go loads level2 for championship level 1.
		Assert.Equal(16000, ES2.Load<int>("cp.txt?tag=1money"));

		g = Garage.Open(Main.CHAMPIONSHIP, 0);
		Assert.Equal(16000, M.money);
		Assert.True(g.Now.boostUnlock);
		// Championship upgrades stay under "cp.txt" keys and leave the story save untouched. Level
		// 2 brings the truck with its own 30,000 budget.
		Assert.False(ES2.Exists("story.txt?tag=tankisUnlock"));
		M.championlevel = 2;
		g = Garage.Open(Main.CHAMPIONSHIP, 0);
		Assert.Equal("truck", g.Now.carName);
		Assert.Equal(30000, M.money);
	}

	[Fact]
	public void ATilesBoardOpensWithTheMainViewAsideAndCloses()
	{
		Garage g = Garage.Open(Main.STORY, 0);
		ModuleBroad broad = g.gas.broad;
		// The board waits far off screen at y = -10000. A tile press slides it to 0 within 0.7
		// seconds and pushes the main view up to y = 25, and closing reverses both.
		Assert.Equal(-10000, broad.transform.localPosition.y);
		g.gas.GetComponent<tk2dButton>().Press();
		Player.Run(0.7f);
		Assert.Equal(0, broad.transform.localPosition.y, 3);
		Assert.Equal(25, g.ctrl.mainView.localPosition.y, 3);
		broad.closeButton.Press();
		Player.Run(0.7f);
		Assert.Equal(-10000, broad.transform.localPosition.y);
		Assert.Equal(0, g.ctrl.mainView.localPosition.y, 3);
	}

	[Fact]
	public void GasUpgradesCostWhatTheTileShows()
	{
		Garage g = Garage.Open(Main.STORY, 1500);
		Assert.Equal("$1,000", g.gas.moneyText.Text);
		Assert.Equal("$1,000", g.gas.broad.list[0].needMoneyText.Text);
		Garage.Tap(g.gas, 0);
		// The first gas level costs 1,000, so 1,500 − 1,000 = 500. The tile then shows the next
		// price, $2,000.
		Assert.Equal(500, M.money);
		Assert.Equal(1, g.Now.nowgasLevel);
		Assert.Equal("$2,000", g.gas.moneyText.Text);
		// 500 is below the $2,000 price, so the notice shows and nothing is spent.
		Garage.Tap(g.gas, 0);
		Player.Run(0.6f);
		Assert.True(Shown(g.notice));
		Assert.Equal(500, M.money);
		M.money = 2000;
		// The second tap buys the last level for 2,000 and leaves 0. The third tap does nothing at
		// "Full", and the top level sprite turns white.
		Garage.Tap(g.gas, 0);
		Garage.Tap(g.gas, 0);
		Assert.Equal(0, M.money);
		Assert.Equal(2, g.Now.nowgasLevel);
		Assert.Equal("Full", g.gas.moneyText.Text);
		Assert.Equal(Color.white, g.gas.levelSprites[2].color);
	}

	[Fact]
	public void GearboxBuysInOrderAndRefitsForFree()
	{
		Garage g = Garage.Open(Main.STORY, 10000);
		// Level 2 can't be bought before level 1, so the money stays at 10,000.
		Garage.Tap(g.gearbox, 2);
		Assert.Equal(10000, M.money);
		Garage.Tap(g.gearbox, 1);
		Assert.Equal(7000, M.money);
		Assert.Equal("$6,000", g.gearbox.moneyText.Text);
		// Tapping an already bought level refits it for free. The level drops to 0 while the money
		// stays 7,000, and the tiles read "Setup" and "Tap to setup".
		Garage.Tap(g.gearbox, 0);
		Assert.Equal(0, g.Now.nowgearboxLevel);
		Assert.Equal(7000, M.money);
		Assert.Equal("Setup", g.gearbox.broad.list[0].titleText.Text);
		Assert.Equal("Tap to setup", g.gearbox.broad.list[1].titleText.Text);
		// Level 2 costs the $6,000 the tile showed, leaving 7,000 − 6,000 = 1,000.
		Garage.Tap(g.gearbox, 2);
		Assert.Equal(1000, M.money);
		Assert.Equal("Full", g.gearbox.moneyText.Text);
	}

	[Fact]
	public void ChampionshipGearboxAndWheelSwapAgainstTheBudget()
	{
		// Seeds a 5,000 budget under the championship money key for level 0.
		ES2.Save(5000, "cp.txt?tag=0money");
		Garage g = Garage.Open(Main.CHAMPIONSHIP, 0);
		Garage.Tap(g.gearbox, 1);
		// Gearbox level 1 costs 3,000, so 5,000 − 3,000 = 2,000.
		Assert.Equal(2000, M.money);
		Assert.Equal(new[] { true, true, false }, g.Now.gearboxLevelUnlock);
		Garage.Tap(g.gearbox, 2);
		Assert.Equal(1, g.Now.nowgearboxLevel);
		// Going back to level 0 refunds level 1 and relocks it. The money returns to 5,000.
		Garage.Tap(g.gearbox, 0);
		Assert.Equal(5000, M.money);
		Assert.Equal(new[] { true, false, false }, g.Now.gearboxLevelUnlock);
		// As with the gearbox, level 2 can't be skipped to. Wheel level 1 costs 2,000 and going
		// back to level 0 refunds it.
		Garage.Tap(g.wheel, 2);
		Assert.Equal(0, g.Now.nowwheelLevel);
		Garage.Tap(g.wheel, 1);
		Assert.Equal(3000, M.money);
		Garage.Tap(g.wheel, 0);
		Assert.Equal(5000, M.money);
	}

	[Fact]
	public void WheelsAreBoughtAndFittedOnTheCar()
	{
		Garage g = Garage.Open(Main.STORY, 3000);
		// Wheel level 1 costs 2,000, so 3,000 − 2,000 = 1,000, and the car's wheel sprite changes
		// from "wheel1" to "wheel2".
		Assert.Equal("wheel1", g.ctrl.cars[0].wheels[1].CurrentSprite.name);
		Garage.Tap(g.wheel, 2);
		Assert.Equal(3000, M.money);
		Garage.Tap(g.wheel, 1);
		Assert.Equal(1000, M.money);
		Assert.Equal("wheel2", g.ctrl.cars[0].wheels[1].CurrentSprite.name);
		Assert.Equal("$5,000", g.wheel.moneyText.Text);
		Garage.Tap(g.wheel, 2);
		Player.Run(0.6f);
		Assert.True(Shown(g.notice));
		// Refitting level 0 puts "wheel1" back and refunds nothing in story mode.
		Garage.Tap(g.wheel, 0);
		Assert.Equal("wheel1", g.ctrl.cars[0].wheels[1].CurrentSprite.name);
		Assert.Equal(1000, M.money);
	}

	[Fact]
	public void GunIsBoughtUpgradedRemovedAndRefittedOnTheCar()
	{
		Garage g = Garage.Open(Main.STORY, 8000);
		Assert.Equal("$5,000", g.gun.moneyText.Text);
		// The gun costs 5,000 (8,000 → 3,000) and its first upgrade 2,000 (→ 1,000).
		Garage.Tap(g.gun, 0);
		Assert.Equal(3000, M.money);
		Assert.True(Shown(g.ctrl.cars[0].gun));
		Assert.Equal("$2,000", g.gun.moneyText.Text);
		Garage.Tap(g.gun, 0);
		Assert.Equal(1, g.Now.nowgunLevel);
		Assert.Equal(1000, M.money);
		// Cancel unequips and hides the gun and blackens its level sprite. Tapping again refits it
		// without charge.
		Garage.Cancel(g.gun, 0);
		Assert.False(g.Now.gunEquip);
		Assert.False(Shown(g.ctrl.cars[0].gun));
		Assert.Equal(Color.black, g.gun.levelSprites[0].color);
		Garage.Tap(g.gun, 0);
		Assert.True(g.Now.gunEquip);
		Assert.Equal(1000, M.money);
	}

	[Fact]
	public void ChampionshipGunRemovalRefundsEveryLevelButTheTankKeepsItsGun()
	{
		ES2.Save(10000, "cp.txt?tag=0money");
		Garage g = Garage.Open(Main.CHAMPIONSHIP, 0);
		// The gun and its upgrade cost 5,000 + 2,000, so 10,000 → 3,000. Removing it refunds both
		// and locks the gun again.
		Garage.Tap(g.gun, 0);
		Garage.Tap(g.gun, 0);
		Assert.Equal(3000, M.money);
		Garage.Cancel(g.gun, 0);
		Assert.Equal(10000, M.money);
		Assert.False(g.Now.gunUnlock);

		M.championlevel = 1;
		g = Garage.Open(Main.CHAMPIONSHIP, 0);
		// The tank's gun tile has its cancel button scaled to zero. After a tap and a cancel the
		// budget is still 20,000 and the gun stays unlocked, equipped and at level 0.
		Assert.Equal(new Vector3(0, 0, 0), g.gun.broad.list[0].cancelButton.transform.localScale);
		Garage.Tap(g.gun, 0);
		Garage.Cancel(g.gun, 0);
		Assert.Equal(20000, M.money);
		Assert.True(g.Now.gunUnlock && g.Now.gunEquip);
		Assert.Equal(0, g.Now.nowgunLevel);
	}

	[Fact]
	public void NitroTileShowsTheNextLevelsPriceOnceBought()
	{
		Garage g = Garage.Open(Main.STORY, 7000);
		// Nitro costs 4,000, then 1,000 and 2,000 for its levels: 7,000 → 3,000 → 2,000 → 0. After
		// each buy the tile shows the next price.
		Assert.Equal("$4,000", g.nos.moneyText.Text);
		Garage.Tap(g.nos, 0);
		Assert.Equal(3000, M.money);
		Assert.Equal("$1,000", g.nos.moneyText.Text);
		Assert.Equal("$1,000", g.nos.broad.list[0].needMoneyText.Text);
		Assert.True(Shown(g.ctrl.cars[0].nos));
		Garage.Tap(g.nos, 0);
		Assert.Equal("$2,000", g.nos.moneyText.Text);
		Garage.Tap(g.nos, 0);
		Assert.Equal(0, M.money);
		Assert.Equal("Full", g.nos.moneyText.Text);
		// Removing nitro in story mode only hides it, and boostUnlock stays true.
		Garage.Cancel(g.nos, 0);
		Assert.False(Shown(g.ctrl.cars[0].nos));
		Assert.True(g.Now.boostUnlock);
	}

	[Fact]
	public void ChampionshipNitroRemovalRefundsEveryLevel()
	{
		Garage g = Garage.Open(Main.CHAMPIONSHIP, 0);
		// The default championship budget is 10,000. Nitro plus one level cost 4,000 + 1,000, and
		// removal refunds both.
		Garage.Tap(g.nos, 0);
		Garage.Tap(g.nos, 0);
		Assert.Equal(5000, M.money);
		Garage.Cancel(g.nos, 0);
		Assert.Equal(10000, M.money);
		Assert.False(g.Now.boostUnlock || g.Now.boostEquip);
	}

	[Fact]
	public void SawLevelsAreBoughtInOrderFittedAndRemoved()
	{
		Garage g = Garage.Open(Main.STORY, 12000);
		// Saw level 1 can't be bought first. Level 0 costs 3,000 (12,000 → 9,000) and level 1
		// costs 8,000 (→ 1,000).
		Garage.Tap(g.saw, 1);
		Assert.Equal(12000, M.money);
		Garage.Tap(g.saw, 0);
		Assert.Equal(9000, M.money);
		Assert.True(Shown(g.ctrl.cars[0].saws[0]));
		Assert.Equal("Instal", g.saw.broad.list[0].titleText.Text);
		Garage.Tap(g.saw, 1);
		Assert.Equal(1000, M.money);
		// Only one saw is shown at a time, the one for the fitted level.
		Assert.True(Shown(g.ctrl.cars[0].saws[1]) && !Shown(g.ctrl.cars[0].saws[0]));
		Assert.Equal("Full", g.saw.moneyText.Text);
		// Cancel hides both saws but keeps both levels unlocked, so tapping level 0 refits it for
		// free.
		Garage.Cancel(g.saw, 1);
		Assert.False(Shown(g.ctrl.cars[0].saws[0]) || Shown(g.ctrl.cars[0].saws[1]));
		Assert.Equal(new[] { true, true }, g.Now.weaponUnlock);
		Garage.Tap(g.saw, 0);
		Assert.Equal(0, g.Now.nowweaponLevel);
		Assert.Equal(1000, M.money);
	}

	[Fact]
	public void ChampionshipSawSwapsRefundTheFittedLevel()
	{
		ES2.Save(9000, "cp.txt?tag=0money");
		Garage g = Garage.Open(Main.CHAMPIONSHIP, 0);
		Garage.Tap(g.saw, 0);
		Assert.Equal(6000, M.money);
		Assert.Equal(new[] { true, false }, g.Now.weaponUnlock);
		Assert.Equal("$8,000", g.saw.moneyText.Text);
		// The swap refunds the fitted level 0 and charges level 1: 6,000 + 3,000 − 8,000 = 1,000.
		// Only level 1 stays unlocked, and cancelling it refunds 8,000 back to 9,000.
		Garage.Tap(g.saw, 1);
		Assert.Equal(1000, M.money);
		Assert.Equal(new[] { false, true }, g.Now.weaponUnlock);
		Garage.Cancel(g.saw, 1);
		Assert.Equal(9000, M.money);
		Assert.False(g.Now.weaponEquip);
	}
}
