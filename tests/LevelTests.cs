/*
 * Tests of a running level and how it ends, built on Level.Open or Level.Give. They advance time
 * with Player and check the run state, Time.timeScale, menu positions, money and the values saved
 * with ES2. They cover stalling into the lose menu, the pause menu, the one-time tutorial and
 * story wins. They also cover championship finishes, where the Championship helper replays a level
 * with a chosen time.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ARunSetsUpTheCarCountsDistanceAndKillsFollowsTheCarAndEndsWhenItStalls()
	{
		CarData data = Garage.Car("mini", 0, true);
		// With gun level 1 the car gets 60 rounds. Saw level 1 gives sawLevel 2, the second saw
		// active and the first hidden.
		data.gunEquip = true; data.nowgunLevel = 1; data.weaponEquip = true; data.nowweaponLevel = 1;
		// Each run adds one to M.attack.
		int runs = M.attack;
		Level l = Level.Open(Main.STORY, data);
		Assert.Equal(GameRunCtrl.run, l.run.gameState);
		Assert.Equal(runs + 1, M.attack);
		Assert.Equal(60, l.car.gunNumber);
		Assert.Equal(2, l.car.sawLevel);
		Assert.Same(l.car.saws[1].GetComponent<SawCtrl>(), l.car.sawCtrl);
		Assert.False(l.car.saws[0].activeSelf);
		l.car.rigidbody2D.velocity = new Vector2(10, 0);
		// At x = 50 the distance reads 50 and "50m", and the camera follows at x = 60.
		l.car.transform.position = new Vector3(50, 2, 0);
		Player.Frame();
		Assert.Equal(50, l.ui.distan, 3);
		Assert.Equal("50m", l.ui.distanText.Text);
		Assert.Equal(60, l.camera.transform.position.x, 3);
		l.run.monsterKill = 1200;
		l.ui.AddText();
		Assert.Equal("$1,200", l.ui.killText.Text);
		Player.Run(4);
		Assert.Equal(GameRunCtrl.run, l.run.gameState);
		// Four seconds plus the opening frame give about 4.02 seconds of race time.
		Assert.Equal(4.02f, l.ui.championtime, 1);
		l.car.rigidbody2D.velocity = Vector2.zero;
		// Once stopped, the car has about three seconds to move. At 2.9 seconds the run continues,
		// by 3.1 it is over, and time stops.
		Player.Run(2.9f);
		Assert.Equal(GameRunCtrl.run, l.run.gameState);
		Player.Run(0.2f);
		Assert.Equal(GameRunCtrl.gameover, l.run.gameState);
		Assert.Equal(0, Time.timeScale);
		Player.Run(0.6f);
		Assert.Equal(0, l.ui.losemenu.transform.localPosition.y, 3);
	}

	[Fact]
	public void TheTutorialHoldsTheFirstRunOnce()
	{
		Level l = Level.Give("level1");
		M.mode = Main.STORY;
		M.nowcarData = Garage.Car("mini", 0, true);
		Player.Load("level1");
		// Without the tutorial flag the run waits in howtoplay with the panel at y = 0. OK starts
		// the run and slides the panel back to 25.
		Player.Run(1.1f);
		Assert.Equal(GameRunCtrl.howtoplay, l.run.gameState);
		Assert.Equal(0, l.howto.transform.localPosition.y, 3);
		l.howto.okbutton.Press();
		Player.Frame();
		Assert.Equal(GameRunCtrl.run, l.run.gameState);
		Player.Run(0.6f);
		Assert.Equal(25, l.howto.transform.localPosition.y, 3);
		// A reload skips the tutorial, which shows only once.
		Player.Load("level1");
		Player.Frame();
		Assert.Equal(GameRunCtrl.run, l.run.gameState);
		Assert.Equal(25, l.howto.transform.localPosition.y, 3);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRetryOrLeave()
	{
		Level l = Level.Open(Main.STORY);
		l.ui.stopButton.Press();
		Assert.Equal(0, Time.timeScale);
		Player.Run(0.6f);
		Assert.Equal(0, l.ui.stopmenu.transform.localPosition.y, 3);
		// The back button resumes time. Retry also restores time and reloads level1 with a new
		// GameRunCtrl.
		l.ui.stopmenu.backButton.Press();
		Assert.Equal(1, Time.timeScale);
		GameRunCtrl first = l.run;
		l.ui.stopButton.Press();
		l.ui.stopmenu.retryButton.Press();
		Assert.Equal(1, Time.timeScale);
		Player.Run(0.6f);
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.NotSame(first, M.gameRunctrl);

		l.ui.stopButton.Press();
		// The garage button goes to "carselect" in story mode and to "carselectendless" in endless
		// mode.
		l.ui.stopmenu.garageButton.Press();
		Player.Run(0.6f);
		Assert.Equal("carselect", Application.loadedLevelName);
		Level.Open(Main.ENDLESS).ui.stopmenu.garageButton.Press();
		Player.Run(0.6f);
		Assert.Equal("carselectendless", Application.loadedLevelName);
	}

	[Fact]
	public void TheLoseMenuRetriesOrGoesBackWithTimeRunning()
	{
		Level l = Level.Open(Main.STORY);
		// Standing still for 3.1 seconds loses the run. Retry and back both set time back to 1
		// before leaving.
		Player.Run(3.1f);
		l.ui.losemenu.retryButton.Press();
		Assert.Equal(1, Time.timeScale);
		Player.Run(0.6f);
		Assert.Equal("level1", Application.loadedLevelName);
		Player.Run(3.1f);
		Assert.Equal(0, Time.timeScale);
		M.gameRunctrl.gameRunUi.losemenu.backButton.Press();
		Player.Run(0.6f);
		Assert.Equal("carselect", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PassingTheFinishInStoryPansToItPaysAndOpensTheMap()
	{
		Level l = Level.Open(Main.STORY);
		M.money = 0;
		M.nowLevel = 1;
		l.car.rigidbody2D.velocity = new Vector2(20, 0);
		// At x = 900 with 10 kills, the win pays 900 + 10 = 910. Nothing is paid until about five
		// seconds later.
		l.car.transform.position = new Vector3(900, 0, 0);
		Player.Frame();
		l.run.monsterKill = 10;
		l.finish.SendMessage("OnTriggerEnter2D", null);
		Assert.Equal(GameRunCtrl.win, l.run.gameState);
		Player.Run(4.9f);
		Assert.Equal(0, M.money);
		// During that wait the camera pans toward the finish at x = 1000 and reaches it by 5.1
		// seconds.
		Assert.InRange(l.camera.tkcamera.transform.position.x, 911, 999);
		Player.Run(0.2f);
		Assert.Equal(1000, l.camera.tkcamera.transform.position.x, 2);
		Assert.Equal(910, M.money);
		Assert.Equal("Distance:$900\nMonsters Kill:$10\nTotal Cash:$910", l.ui.winmenu.text.Text);
		// Picture 1 shows for M.nowLevel 1, and an ad appears.
		Assert.True(Shown(l.ui.winmenu.picList[1]) && !Shown(l.ui.winmenu.picList[2]));
		Assert.Equal(1, M.nextads);
		Assert.NotNull(GameObject.Find("housead(Clone)"));
		Player.Run(0.6f);
		Assert.Equal(0, l.ui.winmenu.transform.localPosition.y, 3);
		l.ui.winmenu.okButton.Press();
		// OK saves the next level, 2, and the money, then loads the map with useAnimate set.
		Assert.Equal(2, ES2.Load<int>("story.txt?tag=nowlevel"));
		Assert.Equal(910, ES2.Load<int>("story.txt?tag=money"));
		Player.Run(0.6f);
		Assert.Equal("map", Application.loadedLevelName);
		Assert.True(M.useAnimate);
	}

	[Fact]
	public void AfterTheLastStoryLevelTheMissionIsComplete()
	{
		Level l = Level.Open(Main.STORY, null, "level8");
		// Finishing level8 with M.nowLevel 7 leads to "missoncomplete" instead of the map.
		M.nowLevel = 7;
		l.finish.SendMessage("OnTriggerEnter2D", null);
		Player.Run(5.1f);
		l.ui.winmenu.okButton.Press();
		Player.Run(0.6f);
		Assert.Equal("missoncomplete", Application.loadedLevelName);
	}

	/// <summary>
	/// Finishes a championship run with the given race time. Time has stopped at the end, so it is
	/// set back to 1 before the next call. Returns the x scale of the new-record badge: 1 shown, 0
	/// hidden.
	/// </summary>
	float Championship(float time)
	{
		Level l = Level.Open(Main.CHAMPIONSHIP);
		l.car.rigidbody2D.velocity = new Vector2(20, 0);
		l.ui.championtime = time;
		l.finish.SendMessage("OnTriggerEnter2D", null);
		Player.Run(5.1f);
		Assert.Equal(0, Time.timeScale);
		Time.timeScale = 1;
		return l.ui.racecompletemenu.newrecord.localScale.x;
	}

	[Fact]
	public void TheChampionshipKeepsTheBestTimePerLevelWithTheBadgeOnlyWhenFaster()
	{
		M.championlevel = 3;
		// 80 is the first time, so it becomes the record and shows the badge. 90 is slower and
		// shows both times instead.
		Assert.Equal(1, Championship(80));
		Assert.Equal(80, ES2.Load<float>("cp.txt?tag=cptime3"));
		Assert.Equal(0, Championship(90));
		Assert.Equal("Old Record:01:20.00\nNew Time:01:30.00", M.gameRunctrl.gameRunUi.racecompletemenu.info.Text);
		// An equal 80 doesn't count as a new record. Only 70 beats it, and 70 is saved.
		Assert.Equal(0, Championship(80));
		Assert.Equal(1, Championship(70));
		Assert.Equal(70, ES2.Load<float>("cp.txt?tag=cptime3"));
	}
}
