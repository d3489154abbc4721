/*
 * Pauses the game on losing and slides in a panel that either reloads the current scene or goes
 * back to car select.
 */
using UnityEngine;
using Holoville.HOTween;
public class LoseMenu : MonoBehaviour {

	public tk2dButton retryButton;
	public tk2dButton backButton;
	// Use this for initialization
	void Start () 
	{
		retryButton.ButtonPressedEvent+= OnRetry;
		backButton.ButtonPressedEvent+=OnBack;
	}
	
	void OnRetry(tk2dButton evt)
	{
		// Time.timeScale persists across scene loads, so it is restored before leaving.
		Time.timeScale = 1;
		SceneChange.ChangeScene(Application.loadedLevelName);
	}
	void OnBack(tk2dButton evt)
	{
		Time.timeScale = 1;
		SceneChange.ChangeScene("carselect");
	}

	public void Show()
	{
		Time.timeScale = 0;
		transform.localPosition = new Vector3(0,25,0);
		// Runs independent of time scale, because Show has just set it to 0.
		HOTween.To(transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,0,0)).Ease(EaseType.EaseOutBack).UpdateType(UpdateType.TimeScaleIndependentUpdate));

		
	}

}
