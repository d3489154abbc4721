using UnityEngine;

public class removeads : MonoBehaviour
{
    public tk2dButton button;
	
	// Use this for initialization
	void Start()
	{
		button.ButtonPressedEvent += BuyNow;
	}
	
	void BuyNow(tk2dButton evt)
	{		
		Shop.oldscene = Application.loadedLevelName;
		SceneChange.ChangeSceneWithFun("shop","SaveAllData",gameObject);
	}	
	
	// Update is called once per frame
	void Update ()
	{

	}

}
