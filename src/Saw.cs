using UnityEngine;

public class Saw : MonoBehaviour
{
	public Material im;
	
	public Vector2 offset = new Vector2 (0, 0);
	
	public float speed = 1;
	// Use this for initialization
	void Start ()
	{
        
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// Scrolls the texture and wraps to 0 past ±1, since the offset repeats every unit.
		offset.x += speed * Time.deltaTime;
		im.SetTextureOffset ("_MainTex", offset);
		if (offset.x < -1.0f) {
			offset.x=0;
		}
		if(offset.x>1.0f)
		{
			offset.x=0;
		}
	}
}
