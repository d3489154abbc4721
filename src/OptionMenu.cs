/*
 * Toggles the sound and music settings held on Main, keeps the two labels matching, and persists
 * each change at once with Main's Save. Start sets the labels from the stored flags.
 */
using UnityEngine;

public class OptionMenu : MonoBehaviour
{
	
	public tk2dButton soundButton;
	
	public tk2dButton musicBitton;

	public EasyFontTextMesh soundtxt;

	public EasyFontTextMesh musictxt;

	// Use this for initialization
	void Start ()
	{
		soundButton.ButtonPressedEvent += OnSound;
		musicBitton.ButtonPressedEvent += OnMusic;
		if (Main.GetSingle().isMusicOn) {
			musictxt.Text="Music:On";
		}else{
			musictxt.Text="Music:Off";
		}
		if (Main.GetSingle().isSoundOn) {
			soundtxt.Text="Sound:On";
		}else{
			soundtxt.Text="Sound:Off";
		}
	}
	
	private void OnSound (tk2dButton evt)
	{
		if(Main.GetSingle().isSoundOn)
		{
			Main.GetSingle().isSoundOn=false;
			soundtxt.Text="Sound:Off";
		}
		else
		{
			Main.GetSingle().isSoundOn=true;
			soundtxt.Text="Sound:On";
		}
		Main.GetSingle().Save();
	}

	private void OnMusic (tk2dButton evt)
	{
		if(Main.GetSingle().isMusicOn)
		{
			Main.GetSingle().isMusicOn=false;
			musictxt.Text="Music:Off";
			// Turning music off stops the track at once; turning it on restarts the "music" track.
			AudioController.StopMusic();
		}
		else
		{
			Main.GetSingle().isMusicOn=true;
			Main.GetSingle().PlayMyMusic("music",1.0f);
			musictxt.Text="Music:On";
		}
		Main.GetSingle().Save();
	}
}
