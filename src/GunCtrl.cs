/*
 * Car-mounted gun that shoots zombies inside its trigger, one per shot, with a cooldown and ammo
 * taken from the car's gunNumber. The trigger callbacks keep a queue of Zombie components. Update
 * follows the car's gun mount and fires at the head of the queue, playing a recoil and
 * muzzle-flash tween that FireOver ends.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class GunCtrl : MonoBehaviour {
	
	public tk2dSprite fireSprite;
	public tk2dSprite gunSprite;
	
	public float moveValue = -0.5f;
	public float moveTime = 0.1f;
	public float shotTime = 0.5f;
	
	CarCtrl car;
	bool isfiring = false;
	
	public List<Zombie> zombies = new List<Zombie>();
	
	public float nowTime = 0;
	
	void Awake(){
		fireSprite.color = new Color (1,1,1,0);
	}
	
	// Use this for initialization
	void Start () {
		fireSprite.color = new Color (1,1,1,0);
		car = transform.parent.gameObject.GetComponent<CarCtrl>();
		// Reparents to the car's parent, so Update copies gunPosition every frame instead of
		// inheriting the car's transform.
		transform.parent = car.transform.parent;
		// A 0.01-second recoil at start also runs FireOver, leaving the flash transparent and
		// isfiring false.
		HOTween.To(gunSprite.transform,0.01f,new TweenParms()
			.Prop("localPosition", new PlugVector3X(moveValue), true)
			.Loops(2,LoopType.YoyoInverse)
			.OnComplete(FireOver));
		HOTween.To(fireSprite,0.01f,new TweenParms()
			.Prop("color", new Color (1,1,1,1))
			.Loops(2,LoopType.YoyoInverse));
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = car.gunPosition.position;
		transform.rotation = car.gunPosition.rotation;
		nowTime -= Time.deltaTime;
		if(nowTime > 0){
			return;
		}
		if(car.gunNumber <= 0){
			return;
		}
		// A destroyed zombie tests false and is dropped without a shot, one entry per frame.
		if(!isfiring && zombies.Count > 0){
			if(zombies[0]){
				HOTween.To(gunSprite.transform,moveTime,new TweenParms()
					.Prop("localPosition", new PlugVector3X(moveValue), true)
					.Loops(2,LoopType.YoyoInverse)
					.OnComplete(FireOver));
				// The flash uses half of moveTime with two yoyo loops, so it fades back out just
				// as the recoil finishes.
				HOTween.To(fireSprite,moveTime/2.0f ,new TweenParms()
					.Prop("color", new Color (1,1,1,1))
					.Loops(2,LoopType.YoyoInverse));
				isfiring = true;
				zombies[0].Shot();
				car.gunNumber --;
				nowTime = shotTime;
				Main.GetSingle().PlaySoundEffect("shot",1.0f,1,0,0);
				zombies.RemoveAt(0);
			}else{
				zombies.RemoveAt(0);
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if(car){
			if(car.gunNumber <= 0){
				return;
			}
			if(other.gameObject.layer == 9){
				if(other.gameObject.GetComponent<Zombie>()){
					if(!zombies.Contains(other.gameObject.GetComponent<Zombie>())){
						zombies.Add(other.gameObject.GetComponent<Zombie>());
					}
				}
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if(!car){
			return;
		}
		if(car.gunNumber <= 0){
			return;
		}
		if(other.gameObject.layer == 9){
			if(other.gameObject.GetComponent<Zombie>()){
				if(zombies.Contains(other.gameObject.GetComponent<Zombie>())){
					zombies.Remove(other.gameObject.GetComponent<Zombie>());
				}
			}
		}
	}
	
	void FireOver(){
		fireSprite.color = new Color (1,1,1,0);
		isfiring = false;
	}
}
