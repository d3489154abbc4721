/*
 * Covers the endless road and its payout. Open registers coin, hazard, road and tunnel prefabs and
 * opens the endless level with a runner whose first road is flat and 300 long. The runner has
 * three distance bands, and the car starts at x 185 moving at 30 along x. The cases then move the
 * car by hand and run frames, and check the vertices the runner adds, the clones it places, its
 * state, the texts and the money.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests : GameTest
{
	RunnerCtrl runner;

	/// <summary>
	/// A flat two-vertex path from x 0 to 300 with a terrain, and a CameraColor with a bg child.
	/// The colour is what the camera is expected to take when this road becomes current.
	/// </summary>
	static GameObject Road(string name, Color color)
	{
		CameraColor road = Content.Make<CameraColor>(name);
		road.color = color;
		road.bg = Content.Make("bg", road.transform);
		road.gameObject.AddComponent<Ferr2D_Path>().pathVerts = new System.Collections.Generic.List<Vector2> { new Vector2(0, 0), new Vector2(300, 0) };
		road.gameObject.AddComponent<Ferr2DT_PathTerrain>();
		return road.gameObject;
	}

	Level Open()
	{
		GameObject coin = Player.Prefab("coin", () => Content.Make("coin"));
		GameObject hazard = Player.Prefab("hazard", () => Content.Make("hazard"));
		GameObject road = Player.Prefab("road", () => Road("road", Color.white));
		GameObject tunnel = Player.Prefab("tunnel", () => Content.Make("tunnel"));
		Level l = Level.Open(Main.ENDLESS, null, "endless", level =>
		{
			level.car.transform.position = new Vector3(185, 0, 0);
			runner = level.run.runner = Content.Make<RunnerCtrl>("runner");
			GameObject first = Road("firstroad", Color.black);
			runner.path = first.GetComponent<Ferr2D_Path>();
			runner.terrain = first.GetComponent<Ferr2DT_PathTerrain>();
			runner.levellist = new[]
			{
				new EndlessItemList { levelDis = 100, leveldismoney = 2, levelitemList = new[] { coin }, monstorList = new[] { hazard } },
				new EndlessItemList { levelDis = 200, leveldismoney = 3, levelitemList = new[] { coin }, monstorList = new[] { hazard } },
				new EndlessItemList { levelDis = 300, leveldismoney = 4, levelitemList = new[] { coin }, monstorList = new[] { hazard } },
			};
			runner.roads = runner.roadsnew = new[] { road };
			runner.tunnel = tunnel;
			runner.boost = runner.fuel = coin;
			runner.awardprobability = 0;
			runner.distxt = Content.Make<EasyFontTextMesh>("distance");
			runner.distxt2 = Content.Make<EasyFontTextMesh>("best");
			runner.changeEffect = Content.Make<tk2dSlicedSprite>("change");
			runner.changeEffect.transform.localScale = Vector3.zero;
		});
		l.car.rigidbody2D.velocity = new Vector2(30, 0);
		return l;
	}

	/// <summary>
	/// Unity names instantiated copies with a "(Clone)" suffix, so this finds every copy of a
	/// prefab.
	/// </summary>
	static GameObject[] Clones(string name) { return Player.Objects.Where(g => g.name == name + "(Clone)").ToArray(); }

	[Fact]
	public void TheRoadGrowsAheadWithItemsOnFlatsAndHazardsOnSlopesThenChangesAfterATunnel()
	{
		Level l = Open();
		Ferr2D_Path first = runner.path;
		Assert.Equal(12, first.pathVerts.Count);
		Assert.Equal(first.pathVerts[1].y, first.pathVerts[2].y);
		Assert.NotEqual(first.pathVerts[2].y, first.pathVerts[3].y);
		GameObject[] placed = Clones("coin").Concat(Clones("hazard")).ToArray();
		// The heights of the flat stretches: each vertex from 1 to 11 at the same y as the one
		// before it, plus the last vertex. Coins are expected only at these heights.
		float[] flats = Enumerable.Range(1, 11).Where(i => first.pathVerts[i].y == first.pathVerts[i - 1].y).Select(i => first.pathVerts[i].y).Append(first.pathVerts[11].y).ToArray();
		Assert.Contains(placed, g => g.name == "coin(Clone)");
		Assert.Contains(placed, g => g.name == "hazard(Clone)");
		Assert.All(placed.Where(g => g.name == "coin(Clone)"), g => Assert.Contains(g.transform.position.y, flats));
		Assert.Equal("Distance:0m", runner.distxt.Text);

		Vector2 end = first.pathVerts[11];
		// Placing the car 50 before the road's end switches the runner to "new". It adds a vertex
		// 500 further on, a tunnel and the next road, whose bg waits 50000 below.
		l.car.transform.position = new Vector3(end.x - 50, end.y, 0);
		Player.Frame();
		Assert.Equal("new", runner.state);
		Assert.Equal(end.x + 500, first.pathVerts[12].x);
		Assert.NotNull(GameObject.Find("tunnel(Clone)"));
		GameObject next = GameObject.Find("road(Clone)");
		Assert.Equal(end.y - 50000, next.GetComponent<CameraColor>().bg.transform.position.y, 0);

		// Past that vertex the runner returns to "old", destroys the first road and takes the next
		// one as its path. It brings the bg up to road height, sets the camera colour and plays
		// "changeroad".
		l.car.transform.position = new Vector3(end.x + 560, end.y, 0);
		Player.Frame();
		Assert.Equal("old", runner.state);
		Assert.False(first);
		Assert.Same(next.GetComponent<Ferr2D_Path>(), runner.path);
		Assert.Equal(12, runner.path.pathVerts.Count);
		Assert.Equal(end.y, next.GetComponent<CameraColor>().bg.transform.position.y, 0);
		Assert.Equal(Color.white, Camera.main.backgroundColor);
		Assert.Contains(AudioController.Played, a => a.audioID == "changeroad");
	}

	[Fact]
	public void TheEndlessRunPaysByDistanceBandsWhenItEnds()
	{
		Level l = Open();
		M.money = 0;
		l.car.transform.position = new Vector3(185 + 150, 0, 0);
		// Distance is counted from x 185. For 150 m: 100 m × 2 + 50 m × 3 = 350. For 40 m, 40 × 2
		// = 80 is paid when the run ends.
		Assert.Equal(350, runner.ReturnMoney());
		Assert.Equal("BestDistance:150m\nDistance:150m", runner.distxt2.Text);
		l.car.transform.position = new Vector3(185 + 40, 0, 0);
		l.car.rigidbody2D.velocity = Vector2.zero;
		// With the car stopped, 3.1 s bring game over, and the pay is added to money and saved
		// under endless.txt.
		Player.Run(3.1f);
		Assert.Equal(GameRunCtrl.gameover, l.run.gameState);
		Assert.Equal(80, M.money);
		Assert.Equal(80, ES2.Load<int>("endless.txt?tag=money"));
		Assert.Equal("BestDistance:150m\nDistance:40m", runner.distxt2.Text);
	}
}
