// Stand-in for the Audio Toolkit asset. Sound is a device: what plays is recorded, nothing is heard.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public string audioID;
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
}

public static class AudioController
{
	/// <summary>Every sound played, in order; the music now playing, or null.</summary>
	public static readonly List<AudioObject> Played = new List<AudioObject>();
	public static string Music;

	static AudioController() { Player.Restarted += () => { Played.Clear(); Music = null; }; }

	public static AudioObject Play(string audioID) { return Play(audioID, 1, 0, 0); }
	public static AudioObject Play(string audioID, float volume, float delay = 0, float startTime = 0)
	{
		GameObject g = new GameObject("AudioObject:" + audioID);
		g.AddComponent<AudioSource>().volume = volume;
		AudioObject a = g.AddComponent<AudioObject>();
		a.audioID = audioID;
		Played.Add(a);
		return a;
	}
	public static AudioObject PlayMusic(string audioID, float volume = 1) { Music = audioID; return Play(audioID, volume); }
	public static bool Stop(string audioID) { return Played.RemoveAll(a => a.audioID == audioID) > 0; }
	public static bool StopMusic() { Music = null; return true; }
}
