/*
 * In Awake, records which 2D collider this sprite object carries in poly, box or circle, and
 * records its kind in type using the static codes. It then destroys that collider. If several
 * kinds are present, type ends as the last one checked, so Circle wins over Box and Box over
 * Polygon.
 */
using UnityEngine;

public class SpritData : MonoBehaviour {
	public static int Polygon=0;
	public static int Box=1;
	public static int Circle=2;
	
	
	public tk2dSprite sprite;
	public Vector2[] path;
	public PolygonCollider2D poly;
	public BoxCollider2D box;
	public CircleCollider2D circle;
	public int type;
	
	void Awake(){
		
		if(GetComponent<PolygonCollider2D>())
		{
			poly=GetComponent<PolygonCollider2D>();
			type=Polygon;
			// Unity destroys the component at the end of the frame, so the reference stays usable
			// for the enabled change that follows.
			Destroy(GetComponent<PolygonCollider2D>());
			
			poly.enabled=false;
		}
		if(GetComponent<BoxCollider2D>())
		{
			box=GetComponent<BoxCollider2D>();
			type=Box;
			Destroy(GetComponent<BoxCollider2D>());
			box.enabled=false;
		}
		if(GetComponent<CircleCollider2D>())
		{
			circle=GetComponent<CircleCollider2D>();
			type=Circle;
			Destroy(GetComponent<CircleCollider2D>());
			circle.enabled=false;
		}
	}
}
