using UnityEngine;

/// <summary>
/// A car's data as the garage edits it. The editor sets the names and prices; LoadData and SaveData keep
/// what the garage changes (unlock, levels, unlock and equip flags) under tags that start with the car's name.
/// </summary>
[System.Serializable]
public class CarData {
	public string carName;
	public int money;
	public bool isUnlock;

	public string gasName;
	public int[] gasLevelMoney;
	public int nowgasLevel;

	public string[] gearboxLevelName;
	public int[] gearboxLevelMoney;
	public bool[] gearboxLevelUnlock;
	public int nowgearboxLevel;

	public string[] wheelLevelName;
	public int[] wheelLevelMoney;
	public bool[] wheelLevelUnlock;
	public int nowwheelLevel;

	public string gunName;
	public int[] gunLevelMoney;
	public bool gunUnlock;
	public bool gunEquip;
	public int nowgunLevel;

	public string boostName;
	public int[] boostLevelMoney;
	public bool boostUnlock;
	public bool boostEquip;
	public int nowboostLevel;

	public string[] weaponLevelName;
	public int[] weaponLevelMoney;
	public bool[] weaponUnlock;
	public bool weaponEquip;
	public int nowweaponLevel;

	public void LoadData(string file)
	{
		Load(file+"?tag="+carName);
	}

	public void SaveData(string file)
	{
		Save(file+"?tag="+carName);
	}

	/// <summary>
	/// The championship keeps the car's state per level, and lends the car, so it counts as unlocked.
	/// </summary>
	public void CpLoadData()
	{
		Load("cp.txt?tag="+Main.GetSingle().championlevel+carName);
		isUnlock = true;
	}

	public void CpSaveData()
	{
		Save("cp.txt?tag="+Main.GetSingle().championlevel+carName);
	}

	void Load(string tag)
	{
		// With nothing saved, the editor's values stand.
		if(!ES2.Exists(tag+"isUnlock"))
		{
			return;
		}
		isUnlock = ES2.Load<bool>(tag+"isUnlock");
		nowgasLevel = ES2.Load<int>(tag+"nowgasLevel");
		gearboxLevelUnlock = ES2.Load<bool[]>(tag+"gearboxLevelUnlock");
		nowgearboxLevel = ES2.Load<int>(tag+"nowgearboxLevel");
		wheelLevelUnlock = ES2.Load<bool[]>(tag+"wheelLevelUnlock");
		nowwheelLevel = ES2.Load<int>(tag+"nowwheelLevel");
		gunUnlock = ES2.Load<bool>(tag+"gunUnlock");
		gunEquip = ES2.Load<bool>(tag+"gunEquip");
		nowgunLevel = ES2.Load<int>(tag+"nowgunLevel");
		boostUnlock = ES2.Load<bool>(tag+"boostUnlock");
		boostEquip = ES2.Load<bool>(tag+"boostEquip");
		nowboostLevel = ES2.Load<int>(tag+"nowboostLevel");
		weaponUnlock = ES2.Load<bool[]>(tag+"weaponUnlock");
		weaponEquip = ES2.Load<bool>(tag+"weaponEquip");
		nowweaponLevel = ES2.Load<int>(tag+"nowweaponLevel");
	}

	void Save(string tag)
	{
		ES2.Save(isUnlock,tag+"isUnlock");
		ES2.Save(nowgasLevel,tag+"nowgasLevel");
		ES2.Save(gearboxLevelUnlock,tag+"gearboxLevelUnlock");
		ES2.Save(nowgearboxLevel,tag+"nowgearboxLevel");
		ES2.Save(wheelLevelUnlock,tag+"wheelLevelUnlock");
		ES2.Save(nowwheelLevel,tag+"nowwheelLevel");
		ES2.Save(gunUnlock,tag+"gunUnlock");
		ES2.Save(gunEquip,tag+"gunEquip");
		ES2.Save(nowgunLevel,tag+"nowgunLevel");
		ES2.Save(boostUnlock,tag+"boostUnlock");
		ES2.Save(boostEquip,tag+"boostEquip");
		ES2.Save(nowboostLevel,tag+"nowboostLevel");
		ES2.Save(weaponUnlock,tag+"weaponUnlock");
		ES2.Save(weaponEquip,tag+"weaponEquip");
		ES2.Save(nowweaponLevel,tag+"nowweaponLevel");
	}
}
