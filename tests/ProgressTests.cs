/*
 * Checks that saved progress is kept separately for each game mode, and how money and time are
 * formatted. It also covers how the map, the scene change and the shop read and write saved
 * values. Each test sets M.mode before Load, Save or AddMoney and reads results back through ES2
 * tags such as story.txt?tag=money. Restart sits between saving and loading to show the values
 * outlive a fresh start.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void ProgressIsKeptPerModeAcrossARestart()
	{
		Assert.Equal(Main.ENDLESS, M.mode);
		// Before anything is saved, endless money already reads 821700000, and story money loads
		// the same value, so the sums below count up from it.
		Assert.Equal(821700000, ES2.Load<int>("endless.txt?tag=money"));
		M.mode = Main.STORY;
		M.Load();
		Assert.True(ES2.Exists("story.txt?tag=nowlevel"));
		M.money = 500; M.nowLevel = 3; M.carid = 1; M.attack = 7;
		M.nowcarData = new CarData { carName = "truck" };
		M.Save();

		// After Restart, money reads the endless value again, so the story values come back only
		// through the Load that follows.
		Restart();
		Assert.Equal(821700000, M.money);
		M.mode = Main.STORY;
		M.Load();
		Assert.Equal(new[] { 500, 3, 1, 7 }, new[] { M.money, M.nowLevel, M.carid, M.attack });
		Assert.Equal("truck", M.nowcarData.carName);
	}

	[Fact]
	public void AddMoneySavesInStoryAndEndlessButNotInTheChampionship()
	{
		M.mode = Main.STORY;
		M.Load();
		M.AddMoney(100);
		Assert.Equal(821700100, ES2.Load<int>("story.txt?tag=money"));
		// Championship AddMoney still raises the in-memory money to 821700200 without writing
		// story.txt, so the endless AddMoney(5) then saves 821700205.
		M.mode = Main.CHAMPIONSHIP;
		M.AddMoney(100);
		Assert.Equal(821700100, ES2.Load<int>("story.txt?tag=money"));
		M.mode = Main.ENDLESS;
		M.AddMoney(5);
		Assert.Equal(821700205, ES2.Load<int>("endless.txt?tag=money"));
	}

	[Fact]
	public void MoneyAndTimeAreFormatted()
	{
		Assert.Equal("1,234,567", Main.ReturnMoneytxt(1234567));
		Assert.Equal("123", Main.ReturnMoneytxt(123));
		Assert.Equal("1,000", Main.ReturnMoneytxt(1000));
		// ReturnTime shows minutes, seconds and hundredths, so 75.5 gives 01:15.50, while
		// ReturnTimeS drops the fraction.
		Assert.Equal("01:15.50", Main.ReturnTime(75.5f));
		Assert.Equal("01:15", Main.ReturnTimeS(75));
		// ReturnDateS reads seconds as hours and minutes, and truncates, so 3599 gives 00:59, not
		// 01:00.
		Assert.Equal("02:00", Main.ReturnDateS(7200));
		Assert.Equal("01:30", Main.ReturnDateS(5400));
		Assert.Equal("00:59", Main.ReturnDateS(3599));
	}

	[Fact]
	public void TheChampionshipNoticeShowsOnceFromLevelEight()
	{
		ChampionShipinfomenu notice = null;
		Player.Scene("map", () =>
		{
			notice = Content.Make<ChampionShipinfomenu>("info");
			notice.transform.localScale = Vector3.zero;
			notice.okButton = Content.Button("ok", notice.transform);
		});
		M.nowLevel = 7;
		Player.Load("map");
		Player.Run(0.6f);
		Assert.False(Shown(notice));
		// Level 8 opens the notice and saves the championship unlock; once OK is pressed, a new
		// map load leaves it closed.
		M.nowLevel = 8;
		Player.Load("map");
		Player.Run(0.6f);
		Assert.True(Shown(notice));
		Assert.True(ES2.Load<bool>("cp.txt?tag=unlock"));
		notice.okButton.Press();
		Player.Run(0.6f);
		Assert.False(Shown(notice));
		Player.Load("map");
		Player.Run(0.6f);
		Assert.False(Shown(notice));
	}

	class Receiver : MonoBehaviour
	{
		public string calledIn;
		void SaveAllData() { calledIn = Application.loadedLevelName; }
	}

	[Fact]
	public void SceneChangeWithFunSendsItsMessageBeforeTheOldSceneGoes()
	{
		Receiver receiver = null;
		Player.Scene("old", () => receiver = Content.Make<Receiver>("garage"));
		Player.Load("old");
		// The message reaches the receiver while the old scene is still loaded, so calledIn holds
		// old; the overlay is gone 0.6 s later.
		SceneChange.ChangeSceneWithFun("next", "SaveAllData", receiver.gameObject);
		Player.Run(0.6f);
		Assert.Equal("old", receiver.calledIn);
		Assert.Equal("next", Application.loadedLevelName);
		Player.Run(0.6f);
		Assert.Null(GameObject.Find("changepage(Clone)"));
	}

	[Fact]
	public void ShopPacksAddMoneyAndBackSavesAndReturns()
	{
		Shop shop = null;
		Player.Scene("shop", () =>
		{
			shop = Content.Make<Shop>("shop");
			shop.backButton = Content.Button("back", shop.transform);
			shop.moneytxt = Content.Make<EasyFontTextMesh>("money", shop.transform);
			shop.buttonlist = new tk2dButton[6];
			for (int i = 0; i < 6; i++) shop.buttonlist[i] = Content.Button("b" + i, shop.transform);
		});
		M.mode = Main.STORY;
		M.Load();
		M.money = 0;
		Shop.oldscene = "carselect";
		Player.Load("shop");
		Player.Frame();
		// Packs 0 and 5 together add 1010000 from zero, saved at once and shown with a dollar sign
		// but no separators, unlike ReturnMoneytxt.
		shop.buttonlist[0].Press();
		shop.buttonlist[5].Press();
		Player.Frame();
		Assert.Equal(1010000, M.money);
		Assert.Equal(1010000, ES2.Load<int>("story.txt?tag=money"));
		Assert.Equal("$1010000", shop.moneytxt.Text);
		M.nowLevel = 2;
		// Back saves nowLevel first, then loads the scene held in Shop.oldscene 0.6 s later.
		shop.backButton.Press();
		Assert.Equal(2, ES2.Load<int>("story.txt?tag=nowlevel"));
		Player.Run(0.6f);
		Assert.Equal("carselect", Application.loadedLevelName);
	}
}
