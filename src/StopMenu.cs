/*
 * Pause-menu handler that picks its action from the pressed button's GameObject name.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {
	public tk2dButton backButton;
	public tk2dButton garageButton;
	public tk2dButton retryButton;
	// Use this for initialization
	void Start () {
		backButton.ButtonPressedEvent+=OnButton;
		garageButton.ButtonPressedEvent+=OnButton;
		retryButton.ButtonPressedEvent+=OnButton;
	}
	
	void OnButton(tk2dButton evt)
	{
		if(evt.gameObject.name=="backButton"){
			Main.GetSingle().gameRunctrl.gameRunUi.HideStopMenu();
		}
		if(evt.gameObject.name=="GarageButton"){
			// Restores normal time before leaving the scene.
			Time.timeScale=1;
			// Endless mode returns to its own car selection scene.
			if(Main.GetSingle().mode!=Main.ENDLESS){
				SceneChange.ChangeScene("carselect");
			}else{
				SceneChange.ChangeScene("carselectendless");
			}
			
		}
		if(evt.gameObject.name=="retryButton"){
			Main.GetSingle().gameRunctrl.gameRunUi.HideStopMenu();
			// Retry reloads the current scene by name.
			SceneChange.ChangeScene(Application.loadedLevelName);
		}
	}
	
}
