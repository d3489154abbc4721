using UnityEngine;
using System.Collections;

/// <summary>
/// Main's clock: sends a message after a delay, and slows time down for a moment.
/// </summary>
public class TimeManagerCtrl : MonoBehaviour {

	public static TimeManagerCtrl Init()
	{
		return new GameObject("TimeManager").AddComponent<TimeManagerCtrl>();
	}

	public void AddDelayFunction(string fun,GameObject target,float delay)
	{
		StartCoroutine(DelayFunction(fun,target,delay));
	}

	IEnumerator DelayFunction(string fun,GameObject target,float delay)
	{
		yield return new WaitForSeconds(delay);
		if(target)
		{
			target.SendMessage(fun);
		}
	}

	/// <summary>
	/// Slows time to scale, holds it for hold seconds, then brings it back to 1 over back seconds, in real time.
	/// </summary>
	public void SlowMotion(float scale,float hold,float back)
	{
		StartCoroutine(Slow(scale,hold,back));
	}

	IEnumerator Slow(float scale,float hold,float back)
	{
		Time.timeScale = scale;
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - start < hold)
		{
			yield return null;
		}
		start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - start < back)
		{
			Time.timeScale = Mathf.Lerp(scale,1,(Time.realtimeSinceStartup - start)/back);
			yield return null;
		}
		Time.timeScale = 1;
	}
}
