using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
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
}
