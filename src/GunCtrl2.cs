/*
 * Rocket launcher on the car: when a layer-9 collider enters its trigger and ammo remains, it
 * animates its loader and then Fire spawns a rocket. The load flag blocks further shots for
 * delaytime seconds.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class GunCtrl2 : MonoBehaviour {
	public bool load = false;
	
	public GameObject rocket;
	
	public Transform loadTran;
	Vector3 oldPosition;
	
	CarCtrl car;
	public float delaytime = 1;
	
	float nowtime = 0;
	
	void Start () {
		car = transform.parent.gameObject.GetComponent<CarCtrl>();
		transform.parent = car.transform.parent;
		oldPosition = loadTran.localPosition;
		HOTween.To(loadTran,0.01f,new TweenParms().Prop("localPosition",new Vector3(11.84809f,5.187782f,0.0f)).Ease(EaseType.Linear).Loops(2,LoopType.YoyoInverse));
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(load){
			return;
		}
		
		if(car.gunNumber <= 0){
			return;
		}
		if(other.gameObject.layer == 9){
			// Fire runs when the 0.1-second loader tween ends; load stays set until Update counts
			// delaytime down below zero.
			HOTween.To(loadTran,0.1f,new TweenParms().Prop("localPosition",new Vector3(11.84809f,5.187782f,0.0f)).Ease(EaseType.Linear).OnComplete(Fire));
			car.gunNumber --;
			load = true;
			nowtime = delaytime;
		}
	}
	
	void Update () {
		if(load){
			nowtime -= Time.deltaTime;
			if(nowtime < 0){
				load = false;
			}
		}
		transform.position = car.gunPosition.position;
		transform.rotation = car.gunPosition.rotation;
	}
	
	void Fire(){
		GameObject obj = (GameObject)Instantiate(rocket,loadTran.position,loadTran.rotation);
		// The rocket gets the car's velocity plus 30 in x and 5 in y, and then the loader snaps
		// back to where it started.
		obj.GetComponent<RocketCtrl>().setSpeed(new Vector2(car.rigidbody2D.velocity.x + 30,car.rigidbody2D.velocity.y + 5));
		loadTran.localPosition = oldPosition;
	}
}
