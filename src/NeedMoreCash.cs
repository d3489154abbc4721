using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The garage's "need more cash" notice. Show pops it up; its button hides it.
/// </summary>
public class NeedMoreCash : MonoBehaviour {
	public tk2dButton okButton;
	static NeedMoreCash notice;

	void Awake () {
		notice = this;
		transform.localScale = new Vector3(0,0,0);
	}

	void Start () {
		okButton.ButtonPressedEvent += OnOK;
	}

	public static void Show()
	{
		HOTween.To(notice.transform,0.5f,new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseOutBack));
	}

	void OnOK(tk2dButton evt)
	{
		HOTween.To(transform,0.5f,new TweenParms().Prop("localScale",new Vector3(0,0,0)).Ease(EaseType.EaseInBack));
	}
}
