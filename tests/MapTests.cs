/*
 * Tests of the level map and the two movies before it. GiveMap registers a map scene with three
 * paths of three points each and a panel holding the go button. The tests set the mode and level,
 * load the scene, advance time and read point scales, panel visibility and the sounds played. The
 * movie tests check the scene each movie opens and the order of the map movie's shake, flight and
 * light.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	MapCtrl map;

	void GiveMap()
	{
		Player.Scene("map", () =>
		{
			Content.MakeCamera();
			map = Content.Make<MapCtrl>("map");
			map.lan = Content.Make("lan", map.transform).transform;
			map.goButton = Content.Button("go", map.lan);
			map.lines = new LineData[3];
			for (int i = 0; i < 3; i++)
			{
				LineData line = map.lines[i] = Content.Make<LineData>("line" + i, map.transform);
				line.level = i;
				line.button = Content.Button("button", line.transform);
				line.point = new Transform[3];
				for (int p = 0; p < 3; p++) line.point[p] = Content.Make("point" + p, line.transform).transform;
			}
		});
	}

	/// <summary>
	/// A path counts as fully shown or hidden when every point's x scale is within 0.01 of the
	/// given scale.
	/// </summary>
	static bool All(LineData line, float scale) { return line.point.All(p => System.Math.Abs(p.localScale.x - scale) < 0.01f); }

	[Fact]
	public void TheNewestPathPopsPointByPointThenThePanelOpensTheGarage()
	{
		GiveMap();
		M.mode = Main.STORY;
		M.nowLevel = 2;
		// With M.nowLevel 2, paths 0 and 1 start shown and path 2, the newest, starts at zero and
		// grows in.
		M.useAnimate = true;
		Player.Load("map");
		Player.Frame();
		Assert.Same(map, M.mapCtrl);
		Assert.True(All(map.lines[0], 1) && All(map.lines[1], 1) && All(map.lines[2], 0));
		Player.Run(0.3f);
		// After 0.3 seconds the first point has grown past 0.3 while the last is still at 0. The
		// panel waits for the whole path.
		Assert.True(map.lines[2].point[0].localScale.x > 0.3f);
		Assert.Equal(0, map.lines[2].point[2].localScale.x);
		Assert.False(Shown(map.lan));
		Player.Run(1);
		Assert.True(All(map.lines[2], 1) && Shown(map.lan));
		float[] pitches = AudioController.Played.Where(a => a.audioID == "move").Select(a => a.audio.pitch).ToArray();
		// One "move" sound plays per point, each pitched 0.1 higher.
		Assert.Equal(new[] { 1f, 1.1f, 1.2f }, pitches, new FloatNear());
		map.goButton.Press();
		Player.Run(0.6f);
		Assert.Equal("carselect", Application.loadedLevelName);
	}

	/// <summary>
	/// Compares the pitches within 1e-4. Floats like 1.1 aren't exact, so plain equality would
	/// fail. The hash is constant so that it stays consistent with this tolerant equality.
	/// </summary>
	class FloatNear : System.Collections.Generic.IEqualityComparer<float>
	{
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-4f; }
		public int GetHashCode(float a) { return 0; }
	}

	[Fact]
	public void WithoutAnimationTheReachedPathsAndThePanelShowAtOnce()
	{
		GiveMap();
		M.mode = Main.STORY;
		// Without useAnimate, the paths for M.nowLevel 1 appear at once: 0 and 1 shown, 2 hidden.
		// The panel shows and no move sound plays.
		M.nowLevel = 1;
		Player.Load("map");
		Player.Run(0.6f);
		Assert.True(All(map.lines[0], 1) && All(map.lines[1], 1) && All(map.lines[2], 0) && Shown(map.lan));
		Assert.DoesNotContain(AudioController.Played, a => a.audioID == "move");
	}

	[Fact]
	public void InTheChampionshipEachPathPicksItsLevel()
	{
		GiveMap();
		M.mode = Main.CHAMPIONSHIP;
		Player.Load("map");
		Player.Run(0.6f);
		// In the championship every path is shown, and pressing a path's button sets championlevel
		// to that path's level.
		Assert.True(All(map.lines[2], 1) && Shown(map.lan));
		map.lines[1].button.Press();
		Assert.Equal(1, M.championlevel);
		map.goButton.Press();
		Player.Run(0.6f);
		Assert.Equal("carselect", Application.loadedLevelName);
	}

	[Fact]
	public void TheMoviePlaysThenOpensItsScene()
	{
		Content.GiveMovie();
		MovieCtrl.MovieName = "movie.mp4";
		MovieCtrl.openSceneName = "mapmovie";
		// The movie named in MovieCtrl plays, and the scene in openSceneName then loads.
		Player.Load("movie");
		Player.Run(0.6f);
		Assert.Equal(new[] { "movie.mp4" }, Player.Movies);
		Assert.Equal("mapmovie", Application.loadedLevelName);
	}

	[Fact]
	public void TheMapMovieShakesSendsThePiecesFlyingShowsTheLightAndOpensTheMap()
	{
		ManMovie movie = null;
		Player.Scene("mapmovie", () =>
		{
			movie = Content.Make<ManMovie>("manmovie");
			movie.hole = Content.Make("hole", movie.transform);
			movie.hole.transform.position = new Vector3(0, -10, 0);
			movie.mask = Content.Make("mask", movie.transform).transform;
			movie.list = new[] { Content.Make<tk2dSprite>("piece0", movie.transform), Content.Make<tk2dSprite>("piece1", movie.transform) };
			movie.points = new[] { Content.Make("p0").transform, Content.Make("p1").transform };
			// Each piece has a target point to fly to.
			movie.points[0].position = new Vector3(-20, 5, 0);
			movie.points[1].position = new Vector3(20, 5, 0);
			movie.magiclight = Content.Make<tk2dSprite>("light", movie.transform);
			movie.magiclight.color = new Color(1, 1, 1, 0);
		});
		Player.Load("mapmovie");
		Player.Frame();
		Assert.Contains(AudioController.Played, a => a.audioID == "shake");
		Transform mask = movie.mask;
		// The mask is destroyed between 4.4 and 4.6 seconds. By then the hole has risen from y =
		// −10 to 0 and no "shake" sound remains in the list.
		Player.Run(4.4f);
		Assert.True(mask);
		Player.Run(0.2f);
		Assert.False(mask);
		Assert.Equal(0, movie.hole.transform.position.y, 3);
		Assert.DoesNotContain(AudioController.Played, a => a.audioID == "shake");
		// Two seconds later the pieces have reached their points. After 1.6 more the light is
		// fully opaque, and the map loads within another 1.2.
		Player.Run(2);
		Assert.Equal(new Vector3(-20, 5, 0), movie.list[0].transform.position);
		Assert.Contains(AudioController.Played, a => a.audioID == "fly");
		Player.Run(1.6f);
		Assert.Equal(1, movie.magiclight.color.a, 3);
		Assert.Contains(AudioController.Played, a => a.audioID == "showmagic");
		Assert.Equal("mapmovie", Application.loadedLevelName);
		Player.Run(1.2f);
		Assert.Equal("map", Application.loadedLevelName);
	}
}
