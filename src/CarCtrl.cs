using UnityEngine;

/// <summary>
/// The car in a level, set up from the car that the garage hands on (Main.nowcarData): the gun and its
/// rounds, and the saw that is fitted.
/// </summary>
public class CarCtrl : MonoBehaviour {
	public Transform gunPosition;
	public GameObject gun;
	public int[] gunNumberList = {30,60,90};
	public int gunNumber;
	public GameObject[] saws;
	public int sawLevel;
	public SawCtrl sawCtrl;

	void Awake () {
		CarData data = Main.GetSingle().nowcarData;
		gun.SetActive(data.gunEquip);
		gunNumber = data.gunEquip ? gunNumberList[data.nowgunLevel] : 0;
		// 0 is no saw, else the fitted saw's level + 1.
		sawLevel = data.weaponEquip ? data.nowweaponLevel+1 : 0;
		for(int i = 0; i < saws.Length; i++)
		{
			saws[i].SetActive(i == sawLevel-1);
		}
		if(sawLevel > 0)
		{
			sawCtrl = saws[sawLevel-1].GetComponent<SawCtrl>();
		}
	}
}
