// The engine's part for the start: the prefabs and scenes that the title needs, built as the editor saved
// them (objects made, fields set; the engine runs Awake once all are set). Art is blank placeholder.
using UnityEngine;

public static class Content
{
	public static GameObject Make(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.parent = parent;
			g.transform.localPosition = Vector3.zero;
		}
		return g;
	}

	public static T Make<T>(string name, Transform parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	public static tk2dButton Button(string name, Transform parent = null)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<tk2dSprite>();
		return g.AddComponent<tk2dButton>();
	}

	/// <summary>The "Main" prefab and the "changepage" overlay.</summary>
	public static void GivePrefabs()
	{
		Player.Prefab("Main", () =>
		{
			GameObject g = Make("Main");
			g.AddComponent<Main>().showfps = g.AddComponent<ShowFPS>();
			return g;
		});
		Player.Prefab("changepage", () =>
		{
			SceneChange change = Make<SceneChange>("changepage");
			change.gameObject.AddComponent<tk2dSlicedSprite>();
			change.textinfo = Make<tk2dSprite>("text", change.transform);
			return change.gameObject;
		});
	}

	public static Camera MakeCamera(string name = "Main Camera")
	{
		Camera camera = Make<Camera>(name);
		camera.tag = "MainCamera";
		camera.gameObject.AddComponent<tk2dCamera>();
		return camera;
	}

	/// <summary>The title scene "gamestart": the menus, the locks, options and the reset dialog.</summary>
	public static void GiveTitle()
	{
		Player.Scene("gamestart", () =>
		{
			MakeCamera();
			GameStartUI ui = Make<GameStartUI>("gamestartui");
			ui.playButton = Button("playButton", ui.transform);
			ui.shopButton = Button("shopButton", ui.transform);
			ui.optionButton = Button("optionButton", ui.transform);
			ui.menu = Make("menu", ui.transform).transform;
			ui.menu.localPosition = new Vector3(0, 30, -0.1f);
			ui.storyButton = Button("storyButton", ui.menu);
			ui.championshipButton = Button("championshipButton", ui.menu);
			ui.endlessButton = Button("endlessButton", ui.menu);
			ui.backmainButton = Button("backmainButton", ui.menu);
			ui.suo = Make<tk2dSprite>("suo", ui.championshipButton.transform);
			ui.endlesssuo = Make<tk2dSprite>("endlesssuo", ui.endlessButton.transform);

			OptionMenu option = Make<OptionMenu>("optionmenu", ui.transform);
			option.transform.localPosition = new Vector3(0, 30, -0.1f);
			ui.optionmenu = option.transform;
			ui.optionBackButton = Button("backButton", option.transform);
			option.soundButton = Button("soundButton", option.transform);
			option.musicBitton = Button("musicButton", option.transform);
			option.soundtxt = Make<EasyFontTextMesh>("soundtxt", option.transform);
			option.musictxt = Make<EasyFontTextMesh>("musictxt", option.transform);

			ui.resetmenu = Make<ResetStoryMenu>("resetmenu", ui.transform);
			ui.resetmenu.transform.localScale = Vector3.zero;
			ui.resetmenu.yseButton = Button("yseButton", ui.resetmenu.transform);
			ui.resetmenu.noButton = Button("noButton", ui.resetmenu.transform);
		});
	}

	/// <summary>The "movie" scene.</summary>
	public static void GiveMovie()
	{
		Player.Scene("movie", () => Make<MovieCtrl>("movie"));
	}
}
