using UnityEngine;

/// <summary>
/// Frames a second, measured over real time every f_UpdateInterval seconds.
/// </summary>
public class ShowFPS : MonoBehaviour {
	public float f_UpdateInterval = 0.5f;
	public float f_Fps;
	float lastInterval;
	int frames;

	void Start () {
		lastInterval = Time.realtimeSinceStartup;
	}

	void Update () {
		frames++;
		if(Time.realtimeSinceStartup > lastInterval + f_UpdateInterval)
		{
			f_Fps = frames/(Time.realtimeSinceStartup - lastInterval);
			frames = 0;
			lastInterval = Time.realtimeSinceStartup;
		}
	}
}
