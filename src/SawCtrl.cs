/*
 * Fades the blood on a saw. AddBlood raises a shared alpha, capped at 1, and FixedUpdate lowers it
 * by 0.1 per second down to 0, repainting all blood sprites and spline outlines on each step, so
 * full blood fades in 10 seconds.
 */
using UnityEngine;

public class SawCtrl : MonoBehaviour
{
	public tk2dSprite[] blood;
	
	public RageSpline[] lineBlood;
	
	public float bloodalpha=0;

	// Use this for initialization
	void Start ()
	{
		UpdateBlood ();
	}

	private void UpdateBlood()
	{
		for (int i=0; i<blood.Length; i++) {
			blood[i].color=new Color(1,1,1,bloodalpha);	
		}
		for (int i=0; i<lineBlood.Length; i++) {
			lineBlood[i].outlineColor1=new Color(1,1,1,bloodalpha);
			lineBlood[i].RefreshMesh();
		}
	}
	// Update is called once per frame
	void FixedUpdate ()
	{
		if (bloodalpha>0) {
			bloodalpha-=(Time.deltaTime*0.1f);
			if(bloodalpha<0)
			{
				bloodalpha=0;
			}
			UpdateBlood();	
		}
	}
	
	public void AddBlood(float value)
	{
		// No repaint happens here; the new alpha shows on the next FixedUpdate.
		bloodalpha+=value;
		if(bloodalpha>1)
		{
			bloodalpha=1;
		}
	}
}
