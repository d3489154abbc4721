/*
 * An explosive can, tagged "Box". It stays idle until the car comes within 50 units, and once
 * active it is destroyed 29 units behind the camera. A hard hit or StartExplode hides it and
 * removes its physics. Trigger contacts gathered beforehand are then blasted two per FixedUpdate,
 * and the can destroys itself after the last one.
 */
using UnityEngine;
using System.Collections.Generic;

public class DangerCan : MonoBehaviour {
	/// <summary>
	/// Objects inside the trigger. The list only changes before the explosion, so the blast works
	/// on a fixed set.
	/// </summary>
	List<GameObject> explodeList = new List<GameObject>();

	public ParticleSystem par;


	Vector2 explodeDir;

	bool explodeStart;
	int explodeId;

	void Awake()
	{
		gameObject.tag = "Box";
	}

	// Use this for initialization
	void Start () {
		
		if(rigidbody2D)
		{
			rigidbody2D.isKinematic = false;
			rigidbody2D.collider2D.enabled = true;
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{

		// Only impacts faster than 10 explode the can.
		if(coll.relativeVelocity.magnitude > 10)
		{
			GameObject ex = (GameObject)Instantiate(Resources.Load("exploeffect"));
			ex.transform.parent = transform;
			ex.transform.localPosition = new Vector3(0,0,-2);
			
			// The effect is placed relative to the can, then moved to the can's parent so it
			// survives the can's destruction.
			ex.transform.parent = transform.parent;

			Main.GetSingle().PlaySoundEffect("explo",1,1,0,0);
			
			explodeStart = true;

			// Random.Range with ints excludes 100, so values 0 and 1 trigger slow motion: a 2%
			// chance.
			if(Random.Range(0,100) < 2)
			{

				Main.GetSingle().timeManager.SlowMotion (0.2f,1,5);
			}
			
			Destroy(rigidbody2D);
			Destroy(GetComponent<BoxCollider2D>());

			// Scaling to zero hides the can while FixedUpdate keeps working through explodeList.
			transform.localScale = new Vector3(0,0,0);
		}
	}
	
	public void StartExplode()
	{
		par.gameObject.SetActive(true);
		par.renderer.sortingLayerName = "Effect";
		par.renderer.sortingOrder = -10;
		// The particles are detached so they keep playing after the can is destroyed.
		par.transform.parent = transform.parent;
		par.transform.rotation = Quaternion.Euler(90,0,0);
		par.Play();
		
		Main.GetSingle().PlaySoundEffect("explo",1,1,0,0);
		Main.GetSingle().gameRunctrl.carCamera.ShakeCamera(0.5f,false);

		explodeStart = true;
		
		Destroy(rigidbody2D);
		
		Destroy(GetComponent<BoxCollider2D>());
		
		transform.localScale = new Vector3(0,0,0);
	}
	
	bool isActive;
	void FixedUpdate () {
		if(!isActive)
		{
			if(transform.position.x - Main.GetSingle().gameRunctrl.car.transform.position.x > 50)
			{
				return;
			}
			isActive = true;
		}else{
			if(Main.GetSingle().gameRunctrl.carCamera.transform.position.x - transform.position.x > 29)
			{
				Destroy(gameObject);
			}
		}

		// Each pass handles up to two entries. A destroyed entry is skipped but still counted.
		if(explodeStart)
		{
			if(explodeId < explodeList.Count)
			{
				if(explodeList[explodeId] != null)
				{
					if(explodeList[explodeId].layer == 12 && explodeList[explodeId].GetComponent<Box>())
					{
						explodeDir = explodeList[explodeId].transform.position - transform.position;
						// Force falls off with distance. For example, a box 5 units away gets
						// (18-5)*2 = 26, and beyond 18 units the value turns negative.
						explodeList[explodeId].GetComponent<Box>().Explode(explodeDir,(18-explodeDir.magnitude)*2);
					}
					if(explodeList[explodeId].layer == 9 && explodeList[explodeId].GetComponent<Zombie>())
					{
						explodeList[explodeId].GetComponent<Zombie>().Explode(20);
					}

				}
				explodeId++;
			}else{
				Destroy(gameObject);
			}
		


			if(explodeId < explodeList.Count)
			{
				if(explodeList[explodeId] != null)
				{
					if(explodeList[explodeId].layer == 12 && explodeList[explodeId].GetComponent<Box>())
					{
						explodeDir = explodeList[explodeId].transform.position - transform.position;
						explodeList[explodeId].GetComponent<Box>().Explode(explodeDir,(18-explodeDir.magnitude)*2);
					}
					if(explodeList[explodeId].layer == 9 && explodeList[explodeId].GetComponent<Zombie>())
					{
						explodeList[explodeId].GetComponent<Zombie>().Explode(20);
					}
					
				}
				explodeId++;
			}else{
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(!explodeStart)
			explodeList.Add(other.gameObject);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(!explodeStart)
			explodeList.Remove(other.gameObject);
	}
	
	void Explode()
	{
		for(int i = 0; i  < explodeList.Count;i++)
		{
			if(explodeList[i] != null)
			{
				if(explodeList[i].layer == 12 && explodeList[i].GetComponent<Box>())
				{
					explodeDir = explodeList[i].transform.position - transform.position;
					explodeList[i].GetComponent<Box>().Explode(explodeDir,(18-explodeDir.magnitude)*2);
				}
			}
		}
	}
}
