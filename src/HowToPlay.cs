/*
 * Shows the how-to-play panel once, on the first frame no saved flag exists, and pauses the game
 * state until OK slides it away.
 */
using UnityEngine;
using Holoville.HOTween;
public class HowToPlay : MonoBehaviour {

	public tk2dButton okbutton;

	// Use this for initialization
	void Start () 
	{
		okbutton.ButtonPressedEvent += OnOk;
	
	}
	void Update()
	{
		// Saving the flag before showing makes this run only once across sessions.
		if(!ES2.Exists("story.txt?tag=leanplay"))
		{
			ES2.Save(true,"story.txt?tag=leanplay");
			Main.GetSingle().gameRunctrl.SetGameState(GameRunCtrl.howtoplay);
			Show();
		}
	}
	void OnOk (tk2dButton evt) 
	{
		Main.GetSingle().gameRunctrl.SetGameState(GameRunCtrl.ready);
		// The time-scale-independent update keeps the slide-out moving even if Time.timeScale is
		// 0.
		HOTween.To(transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,25,0)).Ease(EaseType.EaseOutBack).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}

	public void Show()
	{
		transform.localPosition = new Vector3(0,25,0);
		// Starts at y 25, then drops into view after a 0.5 s delay using the default update type.
		HOTween.To(transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,0,0)).Ease(EaseType.EaseOutBack).Delay(0.5f));
		
	}
}
