/*
 * Plays an opening scene. The scene shakes while the hole rises, then the sprites fly off and
 * fade. A light fades in, and the game moves to the map scene half a second later.
 */
using UnityEngine;
using Holoville.HOTween;
public class ManMovie : MonoBehaviour {
	
	public GameObject hole;
	public Transform mask;
	public tk2dSprite[] list;
	public tk2dSprite magiclight;
	public Transform[] points;
	// Use this for initialization
	void Start()
	{
		iTween.Init(gameObject);
		// iTween calls ShakeOver by name on this object when the 4.5 s shake ends.
		iTween.ShakePosition(gameObject,iTween.Hash("x",0.5f,"y",0.5f,"islocal",true,"time",4.5f,"onComplete","ShakeOver"));
		iTween.MoveTo(hole,iTween.Hash("y",0,"time",4.5f,"easeType",iTween.EaseType.linear));
		Main.GetSingle().PlaySoundEffect("shake");
	}

	void ShakeOver()
	{
		Destroy(mask.gameObject);

		AudioController.Stop("shake");
		int i=0;
		// Each sprite needs a matching entry in points. The delays step by 0.3 s: 1.0, 1.3 and 1.6
		// s for three sprites.
		for (; i < list.Length; i++)
		{
			HOTween.To(list[i],0.5f,new TweenParms().Prop("color",new Color(1,1,1,0)).Delay(1+i*0.3f));
			HOTween.To(list[i].transform,0.5f,new TweenParms().Prop("position",points[i].position).Delay(1+i*0.3f).Ease(EaseType.EaseOutExpo).OnStart(Playeffect).Prop("rotation",Quaternion.Euler(0,0,UnityEngine.Random.Range(0,1000))));
		}
		// Because i now equals list.Length, the light waits for every sprite; three sprites give a
		// delay of 2.9 s.
		HOTween.To(magiclight,1f,new TweenParms().Prop("color",new Color(1,1,1,1)).Delay(1+i*0.3f+1).OnStart(Playeffect2).OnComplete(ChangeScene));

	}

	void ChangeScene()
	{
		// The 0.5 s wait calls ChangeScene2 by name on this object.
		Main.GetSingle().timeManager.AddDelayFunction("ChangeScene2",gameObject,0.5f);
	}

	void ChangeScene2()
	{
		SceneChange.ChangeScene("map");
	}
	void Playeffect2()
	{
		Main.GetSingle().PlaySoundEffect("showmagic");
	}
	void Playeffect()
	{
		Main.GetSingle().PlaySoundEffect("fly");
	}
	void Update()
	{
		magiclight.transform.Rotate(0,0,10f*Time.deltaTime);
	}
}
