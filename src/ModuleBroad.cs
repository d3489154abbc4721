using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The board of a garage tile. The tiles park it at y -10000; Show brings it in while the garage's main view
/// moves aside, and its close button sends both back.
/// </summary>
public class ModuleBroad : MonoBehaviour {
	public ModuleSprite[] list;
	public tk2dButton closeButton;

	void Start () {
		closeButton.ButtonPressedEvent += OnClose;
	}

	public void Show()
	{
		transform.localPosition = new Vector3(0,-25,0);
		HOTween.To(transform,0.6f,new TweenParms().Prop("localPosition",new Vector3(0,0,0)).Ease(EaseType.EaseOutBack));
		Main.GetSingle().carselect.MainViewMove(new Vector3(0,25,0),EaseType.EaseInBack);
	}

	void OnClose(tk2dButton evt)
	{
		HOTween.To(transform,0.6f,new TweenParms().Prop("localPosition",new Vector3(0,-25,0)).Ease(EaseType.EaseInBack).OnComplete(Park));
		Main.GetSingle().carselect.MainViewMove(new Vector3(0,0,0),EaseType.EaseOutBack);
	}

	void Park()
	{
		transform.localPosition = new Vector3(0,-10000,0);
	}
}
