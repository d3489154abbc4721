using UnityEngine;

/// <summary>
/// Follows the car while the race is on. After a win it stays, and the menus pan tkcamera to the finish.
/// </summary>
public class CarCamera : MonoBehaviour {
	public tk2dCamera tkcamera;
	public Vector3 offset = new Vector3(10,3,0);

	void Update () {
		if(Main.GetSingle().gameRunctrl.gameState != GameRunCtrl.win)
		{
			Vector3 pos = Main.GetSingle().gameRunctrl.car.transform.position + offset;
			transform.position = new Vector3(pos.x,pos.y,transform.position.z);
		}
	}

	public void ShakeCamera(float time,bool strong)
	{
		float size = strong ? 2 : 1;
		iTween.ShakePosition(tkcamera.gameObject,iTween.Hash("x",size,"y",size,"islocal",true,"time",time));
	}
}
