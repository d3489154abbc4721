/*
 * A ragdoll body made of joint parts. InitBody copies sprites, colliders and hinge anchors from
 * template objects, and can mirror the body. FixBody places the parts and switches the body on.
 * ConnectBody hinges it to the player's car. In FixedUpdate a countdown moves every part to layer
 * 10 once. Parts 29 units behind the camera are destroyed, and the doll destroys itself when none
 * are left.
 */
using UnityEngine;

public class Doll : MonoBehaviour {
	public GameObject[] fixBodyList;
	public GameObject[] bodyList;
	public Connector connect;
	public Transform connectPoint;
	
	/// <summary>
	/// Seconds until BodyAllOver runs. It runs only once, when the value first drops below zero.
	/// </summary>
	public float crashOverTime = 1.5f;
	public bool isUse;
	
	public PhysicsMaterial2D crashover;
	
	
	int destroyNumber;
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {

		// Nothing runs until FixBody sets isUse.
		if(!isUse) return;

		if(crashOverTime >= 0)
		{
			crashOverTime -=Time.deltaTime;
			
			
			if(crashOverTime < 0)
			{
				BodyAllOver();
			}
			
			
		}
		
		
		for(int i = 0; i < bodyList.Length;i++)
		{
			if(bodyList[i] != null)
			{
				if(Main.GetSingle().gameRunctrl.carCamera.transform.position.x - bodyList[i].transform.position.x > 29)
				{
					Destroy(bodyList[i]);
					bodyList[i] = null;
					destroyNumber++;
				}
			}
		}
		
		// destroyNumber counts destroyed parts. It matches the array length once every slot has
		// been cleared.
		if(destroyNumber == bodyList.Length)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Fires part i's particles and pushes the part forward. The gun adds Random.Range(300,500), so
	/// 300 to 499, to x velocity, and other hits add 10. Particles only play above 30 fps.
	/// </summary>
	public void shot(int i =1,bool isGun = true)
	{
		bodyList[i].GetComponent<JointCtrl>().parti.maxParticles = 10;
		bodyList[i].GetComponent<JointCtrl>().parti.time = 0.1f;
		
		if(Main.GetSingle().showfps.f_Fps > 30)
		{
			bodyList[i].GetComponent<JointCtrl>().parti.Play();
		}
		bodyList[i].GetComponent<JointCtrl>().parti.renderer.sortingLayerName = "Effect";
		
		// Particle size follows the sprite's width times its parent's x scale. For example, a 0.5
		// width at scale 2 gives 1.
		bodyList[i].GetComponent<JointCtrl>().parti.startSize = bodyList[i].GetComponent<JointCtrl>().sprite.GetComponent<MeshFilter>().mesh.bounds.size.x*bodyList[i].transform.parent.localScale.x;
		
		if(isGun)
		{
			bodyList[i].rigidbody2D.velocity = new Vector2(bodyList[i].rigidbody2D.velocity.x+Random.Range(300,500),bodyList[i].rigidbody2D.velocity.y);	
		}else{
			
			bodyList[i].rigidbody2D.velocity = new Vector2(bodyList[i].rigidbody2D.velocity.x+10,bodyList[i].rigidbody2D.velocity.y);	
		}
	}
	
	public void Explode(float range = 50)
	{
		// range is not used. The blast always acts on part 6.
		shot(6);
	}
	
	public void BodyAllOver()
	{
		for(int i = 0; i < bodyList.Length;i++)
		{
			if(bodyList[i] != null && bodyList[i].GetComponent<JointCtrl>())
			{
				// The velocity is saved and restored so the layer change does not stop the part.
				Vector2 v = bodyList[i].rigidbody2D.velocity;
				bodyList[i].rigidbody2D.isKinematic = true;
				bodyList[i].rigidbody2D.gameObject.layer = 10;
				bodyList[i].rigidbody2D.isKinematic = false;
				bodyList[i].rigidbody2D.velocity = v;
			}
		}
	}
	
	public void ConnectBody(Rigidbody2D body,float sameSpeedTime = 0.1f)
	{
		// Starts at 1, so part 0 keeps its own value.
		for(int i =1; i < bodyList.Length;i++)
		{
			bodyList[i].GetComponent<JointCtrl>().sameSpeedWitchCar = sameSpeedTime;
		}
		
		Connector cc = ((GameObject)Instantiate(connect.gameObject,connectPoint.position,Quaternion.Euler(0,0,0))).GetComponent<Connector>();
		
		cc.zombiehinge.connectedBody = fixBodyList[0].rigidbody2D;
		cc.carhinge.connectedBody = Main.GetSingle().gameRunctrl.car.rigidbody2D;
		
		// The connector is parented to the car only long enough to read its position in car space
		// as the car hinge anchor, then moved under the doll.
		cc.gameObject.transform.parent = Main.GetSingle().gameRunctrl.car.transform;
		cc.carhinge.connectedAnchor = new Vector2(cc.transform.localPosition.x,cc.transform.localPosition.y);
		cc.transform.parent = gameObject.transform;
		
	}

	public void BreakBody()
	{
		for(int i = 0; i < bodyList.Length;i++)
		{
			if(bodyList[i].GetComponent<JointCtrl>())
			{
				bodyList[i].GetComponent<JointCtrl>().BreakBody();
			}
		}
	}
	
	/// <summary>
	/// Each part gets the base crash-over time plus a random 0 to 2 seconds, so parts change over
	/// at different moments. They all start with the same velocity.
	/// </summary>
	public void SetDoll(float _crashOverTime,float _breakSpeed,Vector2 _startSpeed)
	{
		for(int i = 0; i < bodyList.Length;i++)
		{
			if(bodyList[i].GetComponent<JointCtrl>())
			{
				bodyList[i].GetComponent<JointCtrl>().crashOverTime = _crashOverTime +Random.Range(0f,2f);
				bodyList[i].GetComponent<JointCtrl>().breakSpeed = _breakSpeed;
				bodyList[i].rigidbody2D.velocity = _startSpeed;
				
			}
		}
	}
	
	/// <summary>
	/// list[i] is the template for bodyList[i], so list must be no longer than bodyList. A part
	/// named "root" keeps its hinge anchor.
	/// </summary>
	public void InitBody(GameObject[] list,float mass,bool isReversal = false)
	{
		PhysicsMaterial2D mater = new PhysicsMaterial2D();
		mater.friction = 0.1f;
		mater.bounciness = 0;
		
		for(int i = 0; i < list.Length;i++)
		{
			bodyList[i].rigidbody2D.mass = mass;
			
			bodyList[i].GetComponent<JointCtrl>().sprite.SetSprite(list[i].GetComponent<SpritData>().sprite.spriteId);
			bodyList[i].GetComponent<JointCtrl>().sprite.scale = list[i].GetComponent<SpritData>().sprite.scale;
			
			bodyList[i].GetComponent<JointCtrl>().sprite.gameObject.transform.localRotation = list[i].GetComponent<SpritData>().sprite.gameObject.transform.localRotation;
			bodyList[i].GetComponent<JointCtrl>().sprite.gameObject.transform.localPosition = list[i].GetComponent<SpritData>().sprite.gameObject.transform.localPosition;
			bodyList[i].GetComponent<JointCtrl>().sprite.gameObject.transform.localScale = list[i].GetComponent<SpritData>().sprite.gameObject.transform.localScale;
			
			bodyList[i].GetComponent<JointCtrl>().sprite.renderer.sortingLayerName = list[i].GetComponent<SpritData>().sprite.renderer.sortingLayerName;
			bodyList[i].GetComponent<JointCtrl>().sprite.renderer.sortingOrder = list[i].GetComponent<SpritData>().sprite.renderer.sortingOrder;
			if(list[i].name != "root")
			{
				bodyList[i].GetComponent<HingeJoint2D>().connectedAnchor = new Vector2(list[i].transform.localPosition.x,list[i].transform.localPosition.y);
			}
			if(list[i].GetComponent<SpritData>())
			{	
				if(list[i].GetComponent<SpritData>().type == SpritData.Polygon)
				{
					bodyList[i].AddComponent<PolygonCollider2D>();
					bodyList[i].GetComponent<PolygonCollider2D>().SetPath(0,list[i].GetComponent<SpritData>().poly.points);
				}
				
				if(list[i].GetComponent<SpritData>().type == SpritData.Box)
				{
					bodyList[i].AddComponent<BoxCollider2D>();
					bodyList[i].GetComponent<BoxCollider2D>().center = list[i].GetComponent<SpritData>().box.center;
					bodyList[i].GetComponent<BoxCollider2D>().size = list[i].GetComponent<SpritData>().box.size;
				}
				
				if(list[i].GetComponent<SpritData>().type == SpritData.Circle)
				{
					bodyList[i].AddComponent<CircleCollider2D>();
					bodyList[i].GetComponent<CircleCollider2D>().center = list[i].GetComponent<SpritData>().circle.center;
					bodyList[i].GetComponent<CircleCollider2D>().radius = list[i].GetComponent<SpritData>().circle.radius;
				}
				
				// Every new collider gets the crashover material. It is disabled and re-enabled
				// after the change.
				bodyList[i].collider2D.sharedMaterial = crashover;
				bodyList[i].collider2D.enabled = false;
				bodyList[i].collider2D.enabled = true;
			}
			
			
			
			// Mirroring flips x scale, swaps in a low-friction material and negates and swaps the
			// hinge limits. For example, limits of -30 to 60 become -60 to 30.
			if(isReversal)
			{
				
				bodyList[i].transform.localScale = new Vector3(-list[i].transform.localScale.x,list[i].transform.localScale.y,list[i].transform.localScale.z);
				
				bodyList[i].collider2D.sharedMaterial = mater;
				bodyList[i].collider2D.enabled = false;
				bodyList[i].collider2D.enabled = true;
				
				if(bodyList[i].GetComponent<HingeJoint2D>())
				{
					JointAngleLimits2D d;
					d = new JointAngleLimits2D();
					d.min = -bodyList[i].GetComponent<HingeJoint2D>().limits.max;
					d.max = -bodyList[i].GetComponent<HingeJoint2D>().limits.min;
					bodyList[i].GetComponent<HingeJoint2D>().limits = d;
				}
			}
		}
	}
	
	public void FixBody(GameObject[] list,float mass,bool isReversal = false)
	{
		isUse = true;
		for(int i = 0; i < list.Length;i++)
		{
			bodyList[i].transform.position = list[i].transform.position;
			bodyList[i].rigidbody2D.mass = mass;
			
		}
		
		for(int i = 0; i < list.Length;i++)
		{
			for(int j = 0; j < fixBodyList.Length;j++)
			{
				
				// fixBodyList entries are matched to templates by name. A match on the last entry
				// returns and ends both loops.
				if(fixBodyList[j].name == list[i].name)
				{
					fixBodyList[j].transform.position = list[i].transform.position;
					fixBodyList[j].transform.rotation = list[i].transform.rotation;
					if(j == fixBodyList.Length-1)
					{
						return;
					}
					break;
				}
			}
		}
	}
}
