/*
 * Covers a scene load with a fading overlay instantiated from the "changepage" resource by the
 * static helpers. The overlay and its text fade in over 0.5 s, and the completion callback then
 * loads the scene, clears changename, sets hasload and fades both out. Step2 finally destroys the
 * overlay. DontDestroyOnLoad keeps it alive across the load, and after that Update keeps it on the
 * new main camera.
 */
using UnityEngine;
using Holoville.HOTween;
public class SceneChange : MonoBehaviour {
	public string changename;
	public tk2dSprite textinfo;
	bool hasload;
	public GameObject messtaget;
	public string messfun;
	public static void ChangeScene(string scenename){
		GameObject change=(GameObject)GameObject.Instantiate(Resources.Load("changepage"),new Vector3(0,0,0),Quaternion.Euler(0,0,0));
		change.GetComponent<SceneChange>().changename=scenename;
		change.GetComponent<SceneChange>().StartChange();
	}
	
	/// <summary>
	/// fun is sent with SendMessage to target just before the load, while target still belongs to
	/// the old scene.
	/// </summary>
	public static void ChangeSceneWithFun(string scenename,string fun,GameObject target){
		GameObject change=(GameObject)GameObject.Instantiate(Resources.Load("changepage"),new Vector3(0,0,0),Quaternion.Euler(0,0,0));
		change.GetComponent<SceneChange>().changename=scenename;
		change.GetComponent<SceneChange>().messtaget=target;
		change.GetComponent<SceneChange>().messfun=fun;
		change.GetComponent<SceneChange>().StartChangeWithFun();
	}
	
	void StartChangeWithFun()
	{
		// Without this, the scene load would destroy the overlay before its fade-out could run.
		GameObject.DontDestroyOnLoad(this.gameObject);
		GetComponent<tk2dSlicedSprite>().color=new Color(0,0,0,0);
		textinfo.color=new Color(0,0,0,0);
		HOTween.To(textinfo,0.5f,new TweenParms().Prop("color",new Color(1,1,1,1)));
		HOTween.To(GetComponent<tk2dSlicedSprite>(),0.5f,new TweenParms().Prop("color",new Color(0,0,0,1)).OnComplete(Step1Fun));
	}
	
	void StartChange(){

		GameObject.DontDestroyOnLoad(this.gameObject);
		GetComponent<tk2dSlicedSprite>().color=new Color(0,0,0,0);
		textinfo.color=new Color(0,0,0,0);
		HOTween.To(textinfo,0.5f,new TweenParms().Prop("color",new Color(1,1,1,1)));
		HOTween.To(GetComponent<tk2dSlicedSprite>(),0.5f,new TweenParms().Prop("color",new Color(0,0,0,1)).OnComplete(Step1));
	
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Step1Fun()
	{
		messtaget.SendMessage(messfun);
		Application.LoadLevel(changename);
		changename=string.Empty;
		hasload=true;
		HOTween.To(textinfo,0.5f,new TweenParms().Prop("color",new Color(0,0,0,0)));
		HOTween.To(GetComponent<tk2dSlicedSprite>(),0.5f,new TweenParms().Prop("color",new Color(0,0,0,0)).OnComplete(Step2));
	}
	
	void Step1()
	{
		
		Application.LoadLevel(changename);
		changename=string.Empty;
		hasload=true;
		HOTween.To(textinfo,0.5f,new TweenParms().Prop("color",new Color(0,0,0,0)));
		HOTween.To(GetComponent<tk2dSlicedSprite>(),0.5f,new TweenParms().Prop("color",new Color(0,0,0,0)).OnComplete(Step2));
	}
	// Update is called once per frame
	void Update () {
		// Only after the load, because the new scene brings its own camera, which the overlay must
		// follow.
		if(hasload)
		{
			if(Camera.main)
			{
				Vector3 pos=Camera.main.gameObject.transform.position;
				// Keeps the camera's x and y but pins z at 0.1.
				pos.z=0.1f;
				
				transform.position=pos;
			}
		}
	}
	
	void Step2()
	{
		Object.Destroy(gameObject);
	}
}
