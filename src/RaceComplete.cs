/*
 * Ends a championship race. StartShow waits 3 seconds, then pans the car camera over 2 seconds to
 * the finish marker. Show then compares the race time with the best time stored for the current
 * championship level, saves it if it is a new best, pauses the game and slides the panel in. The
 * record key includes championlevel, so each level keeps its own best.
 */
using UnityEngine;
using Holoville.HOTween;

public class RaceComplete : MonoBehaviour
{
	public tk2dButton retryButton;
	
	public tk2dButton backButton;

	public Transform newrecord;

	public EasyFontTextMesh info;

	// Use this for initialization
	void Start ()
	{
		retryButton.ButtonPressedEvent += OnRetry;
		backButton.ButtonPressedEvent += OnBack;
		// The record badge stays hidden until Show scales it up.
		newrecord.localScale=new Vector3(0,0,0);
	}

	public void StartShow ()
	{
		Vector3 endpoint = Main.GetSingle ().gameRunctrl.end.position;
		HOTween.To (Main.GetSingle ().gameRunctrl.carCamera.tkcamera.transform, 2, new TweenParms ().Prop ("position", new Vector3 (endpoint.x,endpoint.y, Main.GetSingle ().gameRunctrl.carCamera.tkcamera.transform.position.z)).Ease (EaseType.Linear).Delay (3).OnComplete (Show));
	}
	
	private void OnRetry (tk2dButton evt)
	{
		// Show set timeScale to 0, and Unity keeps that value across scene loads, so it is
		// restored before changing scene.
		Time.timeScale = 1;
		SceneChange.ChangeScene (Application.loadedLevelName);
	}
	
	private void OnBack (tk2dButton evt)
	{
		Time.timeScale = 1;
		SceneChange.ChangeScene ("carselect"); 
	}
	
	public void Show ()
	{
		if (ES2.Exists ("cp.txt?tag=cptime"+Main.GetSingle().championlevel)) {
			info.Text = "Old Record:" + Main.ReturnTime (ES2.Load<float> ("cp.txt?tag=cptime"+Main.GetSingle().championlevel)) + "\nNew Time:" + Main.ReturnTime (Main.GetSingle ().gameRunctrl.gameRunUi.championtime);
			// A lower time is better; an equal time is not a new record.
			if (ES2.Load<float> ("cp.txt?tag=cptime"+Main.GetSingle().championlevel) > Main.GetSingle ().gameRunctrl.gameRunUi.championtime) {
				newrecord.localScale=new Vector3(1,1,1);
				ES2.Save (Main.GetSingle ().gameRunctrl.gameRunUi.championtime, "cp.txt?tag=cptime"+Main.GetSingle().championlevel);				
			}
		} else {
			newrecord.localScale=new Vector3(1,1,1);
			info.Text = "Old Record:not set\nNew Time:" + Main.ReturnTime (Main.GetSingle ().gameRunctrl.gameRunUi.championtime);
			ES2.Save (Main.GetSingle ().gameRunctrl.gameRunUi.championtime, "cp.txt?tag=cptime"+Main.GetSingle().championlevel);
		}
		
		Time.timeScale = 0;
		transform.localPosition = new Vector3 (0, 25f, 0);
		// A timescale-independent update is needed because the game was just paused, and a normal
		// tween would not advance.
		HOTween.To (transform, .5f, new TweenParms ().Prop ("localPosition", new Vector3 (0, 0, 0)).Ease (EaseType.EaseOutBack).UpdateType (UpdateType.TimeScaleIndependentUpdate));
	}
}
