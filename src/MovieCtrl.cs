using UnityEngine;

/// <summary>
/// The "movie" scene: plays MovieName full screen, then changes to openSceneName.
/// </summary>
public class MovieCtrl : MonoBehaviour {
	public static string MovieName;
	public static string openSceneName;

	void Start () {
		Handheld.PlayFullScreenMovie(MovieName,Color.black,FullScreenMovieControlMode.CancelOnInput);
		SceneChange.ChangeScene(openSceneName);
	}
}
