/*
 * Builds endless-mode terrain ahead of the car and pays out by distance. A Ferr2D path grows by
 * alternating flat and sloped segments; items spawn along flat ones and monsters along slopes, all
 * drawn from the distance band in levellist. Once the path is long enough, Update ends it with a
 * long flat run and a tunnel, and spawns the next road prefab with its background dropped out of
 * view. When the car passes the end, the old path is destroyed, the new one is adopted and filled,
 * and a black overlay fades in and out to cover the switch. state is "old" while the path grows
 * and "new" while it waits for that handover.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class RunnerCtrl : MonoBehaviour
{
	public EndlessItemList[] levellist;
		
	public GameObject[] monstor;

	public GameObject[] items;

	public GameObject[] roads;

	public GameObject[] roadsnew;

	public GameObject tunnel;

	public float minX=50;

	public float maxX=300;
	
	public float minY=10;

	public float maxY=50;
	
	public float upLimit=100;
	
	public float downLimit=-100;
	
	public string state="old";

	private GameObject nextroad;

	public Ferr2D_Path path;

	public Ferr2DT_PathTerrain terrain;

	/// <summary>
	/// 0 means the next segment is flat; 1 means it is sloped.
	/// </summary>
	public int linetype=0;
	
	/// <summary>
	/// Picks between roadsnew and roads for the next prefab and flips each time, so the two
	/// alternate.
	/// </summary>
	public bool isnew=true;

	public float changeValue=10;

	public float carmaxfuel;

	public float carmaxboost;

	/// <summary>
	/// Shared by every spawn call and lowered by subValue after each award, so pickups grow rarer
	/// as the run goes on.
	/// </summary>
	public float awardprobability=0.1f;

	public float subValue=0.01f;

	public EasyFontTextMesh distxt;
	
	public EasyFontTextMesh distxt2;
	
	public tk2dSlicedSprite changeEffect;

	public GameObject boost;

	public GameObject fuel;
	
	void Start ()
	{
		// Creates the best-distance key so that the later Load calls find it.
		if (!ES2.Exists ("endless.txt?tag=maxdistance")) {
			ES2.Save (0, "endless.txt?tag=maxdistance");	
		}
		ReNewRoad ();
	}
	/// <summary>
	/// Pays for distance in bands: each band's length earns its own rate, and the remainder stops
	/// inside the first band it doesn't fill. Bands of 100 at rate 1 and 200 at rate 2 with
	/// distance 250 pay 100 + 150×2 = 400. Distance beyond all bands earns nothing. The method also
	/// records and shows the best distance.
	/// </summary>
	public int ReturnMoney()
	{
		int m= 0;
		int d= (int)(Main.GetSingle ().gameRunctrl.car.transform.position.x-185);
		
		if (ES2.Load<int> ("endless.txt?tag=maxdistance") < d) {
			ES2.Save (d, "endless.txt?tag=maxdistance");
		}
		
		distxt2.Text = "BestDistance:"+ES2.Load<int> ("endless.txt?tag=maxdistance")+"m\nDistance:" + (int)(Main.GetSingle ().gameRunctrl.car.transform.position.x - 185) + "m";
		
		for (int i=0; i<levellist.Length; i++) {
			if(d>=levellist[i].levelDis)
			{
				d-=levellist[i].levelDis;
				m+=levellist[i].levelDis*levellist[i].leveldismoney;
			}else{
				m+=d*levellist[i].leveldismoney;
				return m;
			}
		}
		return m;
	}
	/// <summary>
	/// Adds changeValue segments from the current last vertex and fills each one. It then adds
	/// items along 400 units past the end, and rebuilds the mesh and collider so the car can drive
	/// on the new points.
	/// </summary>
	void ReNewRoad ()
	{
		for(int i=0;i<changeValue;i++)
		{
			if (linetype == 0) {
				path.Add (new Vector2 (path.pathVerts[path.pathVerts.Count-1].x + Random.Range (minX, maxX), path.pathVerts[path.pathVerts.Count-1].y));
				linetype = 1;
			} else if (linetype == 1) {
				// The rise or fall is between minY and maxY; the sign flips if the step would
				// leave the range downLimit to upLimit.
				float newy=Random.Range (minY, maxY);
				if(path.pathVerts[path.pathVerts.Count-1].y+newy<downLimit)
				{
					newy=0-newy;
				}
				if(path.pathVerts[path.pathVerts.Count-1].y+newy>upLimit)
				{
					newy=0-newy;
				}
				path.Add (new Vector2 (path.pathVerts[path.pathVerts.Count-1].x + Random.Range (minX, maxX),  path.pathVerts[path.pathVerts.Count-1].y + newy));
				linetype = 0;
			}
			// Equal heights mean the segment just added is flat. Path vertices are local, so the
			// path's position is added for world placement.
			if(path.pathVerts[path.pathVerts.Count-2].y==path.pathVerts[path.pathVerts.Count-1].y)
			{
				FreshItem(new Vector2(path.transform.position.x, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-2], new Vector2(path.transform.position.x, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-1]);			
			}else{
				FreshMonster (new Vector2(path.transform.position.x, path.transform.position.y) + path.pathVerts[path.pathVerts.Count-2], new Vector2(path.transform.position.x, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-1]);
			}
		}
		FreshItem(new Vector2(path.transform.position.x, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-1], new Vector2(path.transform.position.x+400, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-1]);
		terrain.RecreatePath ();
		terrain.RecreateCollider ();
	}

	// Update is called once per frame
	void Update ()
	{
		distxt.Text = "Distance:" + (int)(Main.GetSingle ().gameRunctrl.car.transform.position.x-185) + "m";
		if (state == "old") {
			// The path grows only while its end is within 100 units ahead of the car, by one
			// segment per frame.
			if (path.transform.position.x + path.pathVerts[path.pathVerts.Count-1].x - Main.GetSingle ().gameRunctrl.car.transform.position.x < 100) {
				if (linetype == 0) {
					// The road ends only when a flat segment is due (linetype 0) and the path has
					// more than changeValue vertices.
					if(path.pathVerts.Count>changeValue){
						
						state="new";
						// Closes the road with a 500-unit flat run; the tunnel and the next road
						// start at its end.
						path.Add(new Vector2(path.pathVerts[path.pathVerts.Count-1].x+500,path.pathVerts[path.pathVerts.Count-1].y));
						terrain.RecreatePath();
						terrain.RecreateCollider();

						((GameObject)Instantiate (tunnel, new Vector2 (path.transform.position.x, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-1],Quaternion.Euler(0,0,0))).transform.parent=path.transform;
						if(!isnew){
							nextroad=(GameObject)Instantiate (roadsnew[Random.Range(0,roadsnew.Length)], new Vector2 (path.transform.position.x, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-1],Quaternion.Euler(0,0,0));
							isnew=true;
						}else{
							nextroad=(GameObject)Instantiate (roads[Random.Range(0,roads.Length)], new Vector2 (path.transform.position.x, path.transform.position.y)+path.pathVerts[path.pathVerts.Count-1],Quaternion.Euler(0,0,0));
							isnew=false;
						}
						// Moves the new road's background 50000 units down so it stays out of view
						// until the handover moves it back.
						nextroad.GetComponent<CameraColor>().bg.transform.position=new Vector3(nextroad.GetComponent<CameraColor>().bg.transform.position.x,nextroad.GetComponent<CameraColor>().bg.transform.position.y-50000,nextroad.GetComponent<CameraColor>().bg.transform.position.z);
						
						nextroad.GetComponent<Ferr2DT_PathTerrain>().RecreatePath();
						nextroad.GetComponent<Ferr2DT_PathTerrain>().RecreateCollider();
						// Returns early because this branch has already rebuilt the mesh and
						// collider.
						return;
					}
					
					path.Add (new Vector2 (path.pathVerts[path.pathVerts.Count-1].x + Random.Range (minX, maxX), path.pathVerts[path.pathVerts.Count-1].y));
					linetype = 1;
				} else if (linetype == 1) {
					float newy=Random.Range (minY, maxY);
					if(path.pathVerts[path.pathVerts.Count-1].y+newy<downLimit)
					{
						newy=0-newy;
					}
					if(path.pathVerts[path.pathVerts.Count-1].y+newy>upLimit)
					{
						newy=0-newy;
					}
					path.Add (new Vector2 (path.pathVerts[path.pathVerts.Count-1].x + Random.Range (minX, maxX),  path.pathVerts[path.pathVerts.Count-1].y + newy));
					linetype = 0;
				}
				terrain.RecreatePath ();
				terrain.RecreateCollider ();
			}
		}
		if(state=="new")
		{

			// Once the car is more than 50 units past the old end, the new road takes over.
			if (Main.GetSingle ().gameRunctrl.car.transform.position.x - (path.transform.position.x + path.pathVerts[path.pathVerts.Count-1].x) > 50) {
				Main.GetSingle().PlaySoundEffect2("changeroad");
				nextroad.GetComponent<CameraColor>().ChangeColor();
				Destroy(path.gameObject);
				path=nextroad.GetComponent<Ferr2D_Path>();
				terrain=nextroad.GetComponent<Ferr2DT_PathTerrain>();
				// Undoes the 50000-unit drop made when this road was spawned.
				nextroad.GetComponent<CameraColor>().bg.transform.position=new Vector3(nextroad.GetComponent<CameraColor>().bg.transform.position.x,nextroad.GetComponent<CameraColor>().bg.transform.position.y+50000,nextroad.GetComponent<CameraColor>().bg.transform.position.z);
				state="old";
				ReNewRoad();
				
				changeEffect.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
				// ChangeOver hides the overlay when the fade back to clear ends.
				HOTween.To (changeEffect, 0.5f, new TweenParms ().Prop ("color", new Color (0, 0, 0, 0)).Ease (EaseType.Linear).OnComplete(ChangeOver));
			}
			// From 10 units before the end, the overlay fades to black once; a zero x scale marks
			// it as idle.
			if (Main.GetSingle ().gameRunctrl.car.transform.position.x - (path.transform.position.x + path.pathVerts[path.pathVerts.Count-1].x)>-10) {
				if(changeEffect.transform.localScale.x == 0)
				{
					changeEffect.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
					HOTween.To (changeEffect, 0.5f, new TweenParms ().Prop ("color", new Color (0, 0, 0, 1.0f)).Ease (EaseType.Linear));
				}

			}
		}
	}

	private void ChangeOver()
	{
		changeEffect.transform.localScale=new Vector3(0.0f,0.0f,0.0f);	
	}
	
	/// <summary>
	/// Places one item every 30 units from p0 while p0 stays more than 30 short of p1: a segment
	/// from 0 to 100 gets items at 0, 30 and 60. At most one of them is replaced by a boost or fuel
	/// pickup.
	/// </summary>
	private void FreshItem (Vector2 p0, Vector2 p1)
	{
		Debug.Log (p0);
		Debug.Log (p1);
		bool awarded = false;

		int levelindex = 0;
		int dis = (int)(Main.GetSingle ().gameRunctrl.car.transform.position.x -185);
		// Finds the band for the car's current distance, not the segment's position. Past the
		// last band, the last band stands.
		for(;levelindex<levellist.Length-1;levelindex++){
			if(dis<levellist[levelindex].levelDis)
			{
				break;
			}
			dis-=levellist[levelindex].levelDis;
		}
		// A band with no items gets no pickups either, since the method returns before the loop.
		if (levellist[levelindex].levelitemList.Length == 0) {
			return;		
		}
		while (p0.x < p1.x-30) {
			if (Random.Range (0, 1.0f) < awardprobability && !awarded) {
				awarded=true;
				// Random.Range on ints excludes the upper bound, so values 6 to 9 give a boost 4
				// times in 10, and fuel otherwise.
				if(Random.Range(0,10)>5){
					Instantiate (boost,p0,Quaternion.Euler(0,0,0));
				}else{
					Instantiate (fuel,p0,Quaternion.Euler(0,0,0));
				}
				awardprobability-=subValue;
			} else {
				Instantiate (levellist[levelindex].levelitemList [Random.Range (0, levellist[levelindex].levelitemList.Length)], p0, Quaternion.Euler (0, 0, 0));
				
			}
			p0.x += 30;
		}
	}
	
	/// <summary>
	/// Uses the same band lookup and award rule as FreshItem, but steps along the slope direction
	/// by random gaps of 20 to 49 units. An award is always placed at the segment start p0, not at
	/// the step it replaces.
	/// </summary>
	void FreshMonster (Vector2 p0, Vector2 p1)
	{
		bool awarded = false;

		int levelindex = 0;
		int dis = (int)(Main.GetSingle ().gameRunctrl.car.transform.position.x-185);
		for(;levelindex<levellist.Length-1;levelindex++){
			if(dis<levellist[levelindex].levelDis)
			{
				break;
			}
			dis-=levellist[levelindex].levelDis;
		}
		if (levellist[levelindex].monstorList.Length == 0) {
			return;		
		}

		Vector2 dir = p1 - p0;
		for (float j1=0; j1<dir.magnitude; j1+=Random.Range(20,50)) {
			if (Random.Range (0, 1.0f) < awardprobability && !awarded) {
				awarded=true;
				if(Random.Range(0,10)>5){
					Instantiate (boost,p0,Quaternion.Euler(0,0,0));
				}else{
					Instantiate (fuel,p0,Quaternion.Euler(0,0,0));
				}
				awardprobability-=subValue;
			} else {
				Instantiate (levellist[levelindex].monstorList [Random.Range (0, levellist[levelindex].monstorList.Length)], p0+dir.normalized*j1, Quaternion.Euler (0, 0, 0));
			}
		}
	}
}
