/*
 * Marks one map route made of point markers. Show pops them in one after another, and the last one
 * to start triggers the map's next step. In championship the button also picks this route's level.
 */
using UnityEngine;
using Holoville.HOTween;
public class LineData : MonoBehaviour {

	public tk2dButton button;
	public Transform[] point;
	public int level;
	int playtime;
	// Use this for initialization
	void Start () {
		if(Main.GetSingle().mode == Main.CHAMPIONSHIP)
		{
			button.ButtonPressedEvent+=OnLevel;
		}
		
	}

	public void Show()
	{
		for (int i = 0; i < point.Length; i++)
		{
			
			// Points start 0.2 s apart; with 3 points the starts are at 0, 0.2 and 0.4 s.
			HOTween.To(point[i],0.5f,new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseOutElastic).Delay(0.0f+i*0.2f).OnStart(Playeffect));
		}
	}

	void OnLevel(tk2dButton evt)
	{
		Main.GetSingle().championlevel = level;
	}

	void Playeffect()
	{
		
		// The pitch rises 0.1 per point played: 1.0, 1.1, 1.2 for three points.
		Main.GetSingle().PlaySoundEffect("move",1+0.1f*playtime,1,0 ,0);
		playtime++;
		// playtime is never reset, so ShowLan runs only when the count first equals point.Length.
		if(playtime==point.Length)
		{
			Main.GetSingle().mapCtrl.ShowLan();
		}

	}

	public void Hide()
	{
		for (int i = 0; i < point.Length; i++)
		{
			// Scale 0 hides the points and gives Show a start to grow from.
			point[i].localScale = new Vector3(0,0,0);
		}
	}
	public void ShowWithoutAni()
	{
		for (int i = 0; i < point.Length; i++)
		{
			point[i].localScale = new Vector3(1,1,1);
		}
	}
}
