using UnityEngine;

/// <summary>
/// A band of the endless road: levelDis metres paid at leveldismoney a metre, with its items and hazards.
/// </summary>
[System.Serializable]
public class EndlessItemList {
	public int levelDis;
	public int leveldismoney;
	public GameObject[] levelitemList;
	public GameObject[] monstorList;
}
