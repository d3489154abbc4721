/*
 * Lets a car part held by a HingeJoint2D break off, either on request or on a hard collision.
 * After breaking, a countdown in FixedUpdate moves the part to layer 10. For sameSpeedWitchCar
 * seconds the part is also made to copy the car's velocity.
 */
using System;
using UnityEngine;


public class JointCtrl : MonoBehaviour
{

	public ParticleSystem parti;
	public tk2dSprite sprite;
	public bool breakOver=false;
	public float crashOverTime=0.2f;
	public float breakSpeed = 20;
	public float sameSpeedWitchCar=-1f;
	// Use this for initialization
	void Start()
	{
	
	}

	void FixedUpdate()
	{
		// Once the countdown has gone below zero, all further work stops, including velocity
		// matching.
		if(crashOverTime<0)
		{
			return;
		}
		if(breakOver)
		{
			crashOverTime-=Time.deltaTime;
			if(crashOverTime<=0)
			{
				// A layer-11 contact sets the countdown to 0, so this switch happens on the next
				// physics step.
				rigidbody2D.gameObject.layer = 10;
			}
		}
		if(sameSpeedWitchCar>0)
		{
			sameSpeedWitchCar-=Time.deltaTime;
			rigidbody2D.velocity = Main.GetSingle().gameRunctrl.car.rigidbody2D.velocity;
		}
	}
	public void BreakBody()
	{
		if (GetComponent<HingeJoint2D>())
		{
			breakOver = true;
			Destroy(GetComponent<HingeJoint2D>());
			// Range(0,100) gives 0 to 99, so 71 to 99 plays the effect, about 29% of breaks.
			if(UnityEngine.Random.Range(0,100)>70&&parti)
			{
				if(sprite)
				{
					// Sizes the particles to the sprite's mesh width times the parent's x scale.
					parti.startSize = sprite.GetComponent<MeshFilter>().mesh.bounds.size.x *transform.parent.localScale.x;
				}
				parti.renderer.sortingLayerName = "Effect";
				parti.startLifetime = 0.1f;
				// Particles play only above 30 frames per second.
				if(Main.GetSingle().showfps.f_Fps>30)
				{
					parti.Play();
				}
			}
		}

	}
	void OnCollisionStay2D(Collision2D coll)
	{
		
		if(coll.gameObject.layer == 11)
		{
			crashOverTime = 0;

			breakOver = true;
		}
		// Unlike BreakBody, an impact harder than breakSpeed always plays the effect.
		if (coll.relativeVelocity.magnitude > breakSpeed)
		{
			if (GetComponent<HingeJoint2D>())
			{

				breakOver = true;

				if(parti)
				{

					if(sprite)
					parti.startSize = sprite.GetComponent<MeshFilter>().mesh.bounds.size.x *transform.parent.localScale.x;
					parti.renderer.sortingLayerName = "Effect";
					parti.startLifetime = 0.1f;
				if(Main.GetSingle().showfps.f_Fps>30)
				{
					parti.Play();
				}
				}
				

			}
			Destroy(GetComponent<HingeJoint2D>());
			
		}



	}
}
