/*
 * One car slot on the selection screen. It holds the car's CarData, can place a lock overlay on a
 * locked car, and shows or hides wheel, saw, gun and boost parts. Every part is hidden by scaling
 * it to zero.
 */
using UnityEngine;

public class CarSelectSprite : MonoBehaviour {
	public CarData	cardata;
	
	public tk2dSprite[] wheels;

	public Transform[] saws;

	public Transform nos;
	public Transform gun;

	// Use this for initialization
	public void Init () {
		
		if(!cardata.isUnlock)
		{
			GameObject lock0 = (GameObject)Instantiate(Resources.Load("carlock"));
			lock0.transform.parent = gameObject.transform;
			lock0.transform.localPosition = new Vector3(0,0,0);
			lock0.GetComponent<CarLock>().Init(cardata.money,cardata);
		}
	}
	
	public void SetWheel(string wheel)
	{
		for(int i = 0; i < this.wheels.Length;i++)
		{
			wheels[i].SetSprite(wheel);
		}
	}

	/// <summary>
	/// -1 hides both saws, 0 shows only the first and 1 shows only the second. Any other value
	/// leaves the saws as they are.
	/// </summary>
	public void SetWeapon(int i)
	{
		if(i == -1)
		{
			saws[0].transform.localScale = new Vector3(0,0,0);
			saws[1].transform.localScale = new Vector3(0,0,0);
		}
		if(i == 0)
		{
			saws[0].transform.localScale = new Vector3(1,1,1);
			saws[1].transform.localScale = new Vector3(0,0,0);
		}
		if(i == 1)
		{
			saws[0].transform.localScale = new Vector3(0,0,0);
			saws[1].transform.localScale = new Vector3(1,1,1);
		}
	}

	public void SetGun(bool use)
	{
		if(use)
		{
			gun.transform.localScale = new Vector3(1,1,1);
		}else{
			gun.transform.localScale = new Vector3(0,0,0);
		}
	}

	public void SetBoost(bool use)
	{
		if(use)
		{
			nos.transform.localScale = new Vector3(1,1,1);
		}else{
			nos.transform.localScale = new Vector3(0,0,0);
		}
	}
}
