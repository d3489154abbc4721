/*
 * Drives the title screen through its buttons and checks where each one leads and what it saves.
 * Every test builds the screen with Title, presses buttons, advances time with Player.Run and
 * asserts the loaded scene, panel positions, played movies or ES2 values. Saved tags steer the
 * flow: story.txt?tag=isfrist decides movie or map, and cp.txt?tag=unlock opens championship and
 * endless. The reset and option tests also use Restart to show the choices persist.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	/// <summary>
	/// Content must be supplied before gamestart loads, and the single frame lets the screen set
	/// M.gameStartUI before it is returned.
	/// </summary>
	GameStartUI Title()
	{
		Content.GiveTitle();
		Content.GiveMovie();
		Player.Load("gamestart");
		Player.Frame();
		return M.gameStartUI;
	}

	[Fact]
	public void StoryOnAFreshSaveGoesThroughTheSceneChangeToTheMovie()
	{
		GameStartUI title = Title();
		title.storyButton.Press();
		SceneChange overlay = GameObject.Find("changepage(Clone)").GetComponent<SceneChange>();
		// At 0.2 s the overlay is mid-fade and the title scene is still loaded; by 0.6 s the movie
		// scene has loaded, and the overlay outlives the load for another 0.6 s.
		Player.Run(0.2f);
		Assert.Equal("gamestart", Application.loadedLevelName);
		Assert.InRange(overlay.GetComponent<tk2dSlicedSprite>().color.a, 0.2f, 0.8f);
		Player.Run(0.4f);
		Assert.Equal("movie", Application.loadedLevelName);
		Assert.Equal("movie.mp4", MovieCtrl.MovieName);
		Assert.Equal("mapmovie", MovieCtrl.openSceneName);
		Assert.True(overlay);
		Player.Run(0.6f);
		Assert.False(overlay);
	}

	[Fact]
	public void PlayBringsTheModeMenuAndBackTakesItAway()
	{
		GameStartUI title = Title();
		title.playButton.Press();
		Player.Run(0.6f);
		// The mode menu slides from y 30 to 0 while the play button shrinks to zero scale, and
		// back reverses both.
		Assert.Equal(0, title.menu.localPosition.y, 3);
		Assert.Equal(0, title.playButton.transform.localScale.x, 3);
		title.backmainButton.Press();
		Player.Run(0.6f);
		Assert.Equal(30, title.menu.localPosition.y, 3);
		Assert.Equal(1, title.playButton.transform.localScale.x, 3);
	}

	[Fact]
	public void TheOptionPanelSlidesInAndOut()
	{
		GameStartUI title = Title();
		title.optionButton.Press();
		Player.Run(0.6f);
		Assert.Equal(0, title.optionmenu.localPosition.y, 3);
		title.optionBackButton.Press();
		Player.Run(0.6f);
		Assert.Equal(30, title.optionmenu.localPosition.y, 3);
	}

	[Fact]
	public void StoryOpensTheMapOnceTheMovieWasSeen()
	{
		// A saved isfrist flag skips the intro movie, so story goes straight to the map with no
		// movie played.
		ES2.Save(true, "story.txt?tag=isfrist");
		Title().storyButton.Press();
		Player.Run(0.6f);
		Assert.Equal("map", Application.loadedLevelName);
		Assert.False(M.useAnimate);
		Assert.Empty(Player.Movies);
	}

	[Fact]
	public void ChampionshipAndEndlessStayLockedUntilTheUnlockIsSaved()
	{
		GameStartUI title = Title();
		// Both lock icons show on a fresh save, and pressing the locked buttons leaves the title
		// scene loaded for a full second.
		Assert.True(Shown(title.suo) && Shown(title.endlesssuo));
		title.championshipButton.Press();
		title.endlessButton.Press();
		Player.Run(1);
		Assert.Equal("gamestart", Application.loadedLevelName);

		ES2.Save(true, "cp.txt?tag=unlock");
		title = Title();
		Assert.False(Shown(title.suo) || Shown(title.endlesssuo));
		title.championshipButton.Press();
		Player.Run(0.6f);
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Equal(Main.CHAMPIONSHIP, M.mode);
	}

	[Fact]
	public void EndlessPlaysItsMovieTheFirstTimeOnly()
	{
		ES2.Save(true, "cp.txt?tag=unlock");
		Title().endlessButton.Press();
		Player.Run(1.2f);
		// The first endless press plays endlessmove.mp4 before carselectendless; the second goes
		// straight there, so the movie list still holds one entry.
		Assert.Equal(new[] { "endlessmove.mp4" }, Player.Movies);
		Assert.Equal("carselectendless", Application.loadedLevelName);

		Title().endlessButton.Press();
		Player.Run(0.6f);
		Assert.Equal("carselectendless", Application.loadedLevelName);
		Assert.Single(Player.Movies);
	}

	[Fact]
	public void ShopOpensAndRemembersTheTitle()
	{
		Title().shopButton.Press();
		Player.Run(0.6f);
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.Equal("gamestart", Shop.oldscene);
	}

	[Fact]
	public void ResetYesStartsTheStoryAfreshAndNoKeepsIt()
	{
		M.mode = Main.STORY;
		M.nowLevel = 8;
		M.carid = 2;
		M.Save();
		Restart();
		GameStartUI title = Title();
		title.storyButton.Press();
		Player.Run(0.6f);
		// With saved progress at level 8, story opens the reset menu instead of leaving the title.
		// No closes it and leaves the save untouched.
		Assert.True(Shown(title.resetmenu));
		Assert.Equal("gamestart", Application.loadedLevelName);
		title.resetmenu.noButton.Press();
		Player.Run(0.6f);
		Assert.False(Shown(title.resetmenu));
		Assert.Equal(8, ES2.Load<int>("story.txt?tag=nowlevel"));

		// Yes zeroes nowLevel and carid, saves level 0 and deletes the isfrist tag, so the next
		// story start plays the movie again.
		title.resetmenu.yseButton.Press();
		Assert.Equal(0, M.nowLevel);
		Assert.Equal(0, M.carid);
		Assert.Equal(0, ES2.Load<int>("story.txt?tag=nowlevel"));
		Assert.False(ES2.Exists("story.txt?tag=isfrist"));
	}

	[Fact]
	public void OptionsToggleSoundAndMusicAndKeepThem()
	{
		GameStartUI title = Title();
		OptionMenu option = title.optionmenu.GetComponent<OptionMenu>();
		Assert.Equal("Music:On", option.musictxt.Text);
		option.musicBitton.Press();
		option.soundButton.Press();
		Assert.Equal("Music:Off", option.musictxt.Text);
		Assert.Equal("Sound:Off", option.soundtxt.Text);
		Assert.Null(AudioController.Music);
		// With sound off, PlaySoundEffect records nothing, and after Restart both settings stay
		// off until music is pressed again.
		M.PlaySoundEffect("money");
		Assert.Empty(AudioController.Played.FindAll(a => a.audioID == "money"));

		Restart();
		title = Title();
		option = title.optionmenu.GetComponent<OptionMenu>();
		Assert.False(M.isMusicOn || M.isSoundOn);
		Assert.Equal("Sound:Off", option.soundtxt.Text);
		Assert.Null(AudioController.Music);
		option.musicBitton.Press();
		Assert.Equal("music", AudioController.Music);
		Assert.Equal("Music:On", option.musictxt.Text);
	}
}
