/*
 * Confirmation pop-up for resetting story progress. Show pops it in from zero scale at the centre.
 * Yes deletes the story save file, resets the current car and money, and calls Main's Load. Either
 * answer shrinks the pop-up away.
 */
using UnityEngine;
using Holoville.HOTween;

public class ResetStoryMenu : MonoBehaviour
{
	public tk2dButton yseButton;
	
	public tk2dButton noButton;

	// Use this for initialization
	void Start ()
	{
		yseButton.ButtonPressedEvent += OnYes;
		noButton.ButtonPressedEvent += OnNo;
	}
	
	public void Show ()
	{
		transform.position = new Vector3 (0, 0, transform.position.z);
		transform.localScale = new Vector3 (0, 0, 0);
		HOTween.To (transform, .5f, new TweenParms ().Prop ("localScale", new Vector3 (1, 1, 1)).Ease (EaseType.EaseOutExpo));
	}

	private void OnYes (tk2dButton evt)
	{
		ES2.Delete("story.txt");
		Main.GetSingle().carid=0;
		Main.GetSingle().carname="mini";
		Main.GetSingle().money=0;
		Main.GetSingle().Load();
		HOTween.To (transform, .5f, new TweenParms ().Prop ("localScale", new Vector3 (0, 0, 0)).Ease (EaseType.EaseOutExpo));
	}

	private void OnNo (tk2dButton evt)
	{
		HOTween.To (transform, .5f, new TweenParms ().Prop ("localScale", new Vector3 (0, 0, 0)).Ease (EaseType.EaseOutExpo));
	}
}
