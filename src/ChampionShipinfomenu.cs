/*
 * A one-time popup announcing the championship. Once nowLevel reaches 8 it saves an unlock flag,
 * centres itself and grows from zero scale. OK shrinks it back to zero.
 */
using UnityEngine;

public class ChampionShipinfomenu : MonoBehaviour {
	public tk2dButton okButton;
	// Use this for initialization
	void Start () {
		okButton.ButtonPressedEvent +=OnOK;
		// The flag is saved before the popup appears, so it shows only on the first qualifying
		// Start.
		if(Main.GetSingle().nowLevel >= 8 && !ES2.Exists("cp.txt?tag=unlock"))
		{
			ES2.Save(true,"cp.txt?tag=unlock");
			
			transform.position = new Vector3(0,0,transform.position.z);
			transform.localScale = new Vector3(0,0,0);
			Holoville.HOTween.HOTween.To (transform,0.5f,new Holoville.HOTween.TweenParms().Prop ("localScale",new Vector3(1,1,1)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
		}
	}
	
	void OnOK(tk2dButton evt)
	{
		Holoville.HOTween.HOTween.To (transform,0.5f,new Holoville.HOTween.TweenParms().Prop ("localScale",new Vector3(0,0,0)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
	}
}
