/*
 * Builds a minimal level scene for the tests. Give registers a scene through Player.Scene whose
 * callback creates the car, the camera, GameRunCtrl, the finish and the run UI with its menus, and
 * wires their fields together. Open then sets the mode and car, skips the tutorial, loads the
 * scene and plays one frame. Because the callback runs on load, the callback passed as more can
 * add objects after the level's own.
 */
using UnityEngine;

/// <summary>A level as its scene holds it: the car, its camera, the run, the UI with its menus, the finish, the tutorial.</summary>
public class Level
{
	public GameRunCtrl run;
	public CarCtrl car;
	public CarCamera camera;
	public GameRunUI ui;
	public HowToPlay howto;
	public TargetBuilDing finish;

	/// <summary>
	/// Shortens the many Content.Button calls below.
	/// </summary>
	static tk2dButton Named(string name, Transform parent) { return Content.Button(name, parent); }

	/// <summary>Gives the scene; more adds what a test needs after the level's own objects.</summary>
	public static Level Give(string scene, System.Action<Level> more = null)
	{
		Level l = new Level();
		// Registers a "housead" prefab, which a finished story level spawns.
		Player.Prefab("housead", () => Content.Make("housead"));
		Player.Scene(scene, () =>
		{
			l.car = Content.Make<CarCtrl>("car");
			// Layer 8 is the car's and layer 13 the saws'. The shown tests rely on these layers
			// when the car and saws meet other objects.
			l.car.gameObject.layer = 8;
			l.car.gameObject.AddComponent<Rigidbody2D>().mass = 100;
			l.car.gunPosition = Content.Make("gunposition", l.car.transform).transform;
			l.car.gun = Content.Make("gun", l.car.transform);
			// Two saws, one per weapon level. Their blood arrays are empty but not null.
			l.car.saws = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				SawCtrl saw = Content.Make<SawCtrl>("saw" + i, l.car.transform);
				saw.gameObject.layer = 13;
				saw.blood = new tk2dSprite[0];
				saw.lineBlood = new RageSpline[0];
				l.car.saws[i] = saw.gameObject;
			}
			l.camera = Content.Make<CarCamera>("carcamera");
			Camera cam = Content.MakeCamera("tkcamera");
			cam.transform.parent = l.camera.transform;
			l.camera.tkcamera = cam.GetComponent<tk2dCamera>();

			l.run = Content.Make<GameRunCtrl>("gamerun");
			l.run.car = l.car;
			l.run.carCamera = l.camera;
			l.run.distanMoney = 4;
			l.finish = Content.Make<TargetBuilDing>("finish");
			// The finish stands at x = 1000, so a camera pan to it ends at 1000.
			l.finish.transform.position = new Vector3(1000, 0, 0);
			l.run.end = l.finish.transform;

			GameRunUI ui = l.ui = l.run.gameRunUi = Content.Make<GameRunUI>("ui");
			ui.stopButton = Named("stopButton", ui.transform);
			ui.distanText = Content.Make<EasyFontTextMesh>("distance", ui.transform);
			ui.killText = Content.Make<EasyFontTextMesh>("kill", ui.transform);
			ui.winmenu = Content.Make<WinMenu>("winmenu", ui.transform);
			ui.winmenu.okButton = Named("ok", ui.winmenu.transform);
			ui.winmenu.text = Content.Make<EasyFontTextMesh>("text", ui.winmenu.transform);
			ui.winmenu.picList = new Transform[8];
			for (int i = 0; i < 8; i++) ui.winmenu.picList[i] = Content.Make("pic" + i, ui.winmenu.transform).transform;
			ui.racecompletemenu = Content.Make<RaceComplete>("racecomplete", ui.transform);
			ui.racecompletemenu.retryButton = Named("retry", ui.racecompletemenu.transform);
			ui.racecompletemenu.backButton = Named("back", ui.racecompletemenu.transform);
			ui.racecompletemenu.newrecord = Content.Make("newrecord", ui.racecompletemenu.transform).transform;
			ui.racecompletemenu.info = Content.Make<EasyFontTextMesh>("info", ui.racecompletemenu.transform);
			ui.losemenu = Content.Make<LoseMenu>("losemenu", ui.transform);
			// Menus and the tutorial wait at y = 25. The tests see them slide to 0 when shown.
			ui.losemenu.transform.localPosition = new Vector3(0, 25, 0);
			ui.losemenu.retryButton = Named("retry", ui.losemenu.transform);
			ui.losemenu.backButton = Named("back", ui.losemenu.transform);
			ui.stopmenu = Content.Make<StopMenu>("stopmenu", ui.transform);
			ui.stopmenu.transform.localPosition = new Vector3(0, 25, 0);
			ui.stopmenu.backButton = Named("backButton", ui.stopmenu.transform);
			ui.stopmenu.garageButton = Named("GarageButton", ui.stopmenu.transform);
			ui.stopmenu.retryButton = Named("retryButton", ui.stopmenu.transform);
			l.howto = Content.Make<HowToPlay>("howtoplay", ui.transform);
			l.howto.transform.localPosition = new Vector3(0, 25, 0);
			l.howto.okbutton = Named("ok", l.howto.transform);
			if (more != null) more(l);
		});
		return l;
	}

	/// <summary>Opens the level with the car the garage hands on, past the tutorial, and lets it run.</summary>
	public static Level Open(string mode, CarData car = null, string scene = "level1", System.Action<Level> more = null)
	{
		Level l = Give(scene, more);
		Main.GetSingle().mode = mode;
		// When no car is given, Open uses Garage.Car("mini", 0, true).
		Main.GetSingle().nowcarData = car ?? Garage.Car("mini", 0, true);
		// Marks the tutorial as already played. Give alone, without this flag, opens on the
		// tutorial.
		ES2.Save(true, "story.txt?tag=leanplay");
		Player.Load(scene);
		// After this frame the run is already in its running state when the test resumes.
		Player.Frame();
		return l;
	}
}
