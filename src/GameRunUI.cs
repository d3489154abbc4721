using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A level's screen: the distance and kill cash, the time while running, the pause button with its stop menu,
/// and the menus of the run's end.
/// </summary>
public class GameRunUI : MonoBehaviour {
	public WinMenu winmenu;
	public RaceComplete racecompletemenu;
	public LoseMenu losemenu;
	public StopMenu stopmenu;
	public tk2dButton stopButton;
	public EasyFontTextMesh distanText;
	public EasyFontTextMesh killText;

	public float distan;
	public float championtime;
	float startX;

	void Start () {
		stopButton.ButtonPressedEvent += OnStop;
		startX = Main.GetSingle().gameRunctrl.car.transform.position.x;
	}

	void Update () {
		if(Main.GetSingle().gameRunctrl.gameState == GameRunCtrl.run)
		{
			championtime += Time.deltaTime;
			distan = Main.GetSingle().gameRunctrl.car.transform.position.x - startX;
			distanText.Text = (int)distan + "m";
		}
	}

	public void AddText()
	{
		killText.Text = "$"+Main.ReturnMoneytxt(Main.GetSingle().gameRunctrl.monsterKill);
	}

	void OnStop(tk2dButton evt)
	{
		Time.timeScale = 0;
		stopmenu.transform.localPosition = new Vector3(0,25,0);
		HOTween.To(stopmenu.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,0,0)).Ease(EaseType.EaseOutBack).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}

	public void HideStopMenu()
	{
		Time.timeScale = 1;
		HOTween.To(stopmenu.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,25,0)).Ease(EaseType.EaseInBack).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
}
