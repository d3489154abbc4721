/*
 * Shop screen where each pack button adds a fixed sum, chosen by the button's GameObject name,
 * through AddMoney. The balance text is rewritten every frame. Back saves and returns to the scene
 * stored in the static oldscene, which callers must set before opening the shop.
 */
using UnityEngine;
using System.Collections;

public class Shop : MonoBehaviour {
	public static string oldscene;
	public tk2dButton[] buttonlist;
	public tk2dButton backButton;
	public EasyFontTextMesh moneytxt;
	// Use this for initialization
	void Start () {
		backButton.ButtonPressedEvent+=OnBack;
		for(int i=0;i<buttonlist.Length;i++){
			buttonlist[i].ButtonPressedEvent+=OnBuy;
		}
		Main.GetSingle().PlayMyMusic("music",1);
	}
	bool loaded;
	
	/// <summary>
	/// Fallback that loads "carselect" two seconds later unless loaded has been set by then.
	/// </summary>
	IEnumerator secloadcheck()
	{
		yield return new WaitForSeconds(2.0f);
		if(!loaded){
			SceneChange.ChangeScene("carselect");
		}
	}
	
	void OnBack(tk2dButton evt)
	{
		StartCoroutine(secloadcheck());
		Main.GetSingle().Save();
		SceneChange.ChangeScene(oldscene);
		loaded=true;
	}
	void OnBuy(tk2dButton evt)
	{
		
		// Names b0 to b5 map to 10000, 50000, 100000, 300000, 500000 and 1000000; any other name
		// adds nothing.
		if(evt.gameObject.name=="b0"){
			Main.GetSingle().AddMoney(10000);
		}
		if(evt.gameObject.name=="b1"){
			Main.GetSingle().AddMoney(50000);
		}
		if(evt.gameObject.name=="b2"){
			Main.GetSingle().AddMoney(100000);
		}
		if(evt.gameObject.name=="b3"){
			Main.GetSingle().AddMoney(300000);
		}
		if(evt.gameObject.name=="b4"){
			Main.GetSingle().AddMoney(500000);
		}
		if(evt.gameObject.name=="b5"){
			Main.GetSingle().AddMoney(1000000);
		}
		
	}
	
	void Update(){
		moneytxt.Text="$"+(Main.GetSingle().money);
	}
}
