/*
 * Fetches a banner ad, shows it on the attached UITexture and handles clicks: Start runs
 * loadbanner, which stores a click URL and loads the image, while OnClick runs makeclick, which
 * resolves and opens the link and then loads a fresh banner after five seconds.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew : UIButtonColor
{	
	string bannerid = "YOUR_AD_SITE_ID";
	public int timer;
	public int bwidth = 200;
	public int bheight = 166;
	public float bxp = 0.75f;
	public float byp = 0.4f;	
	public bool destroyads;		
	
	Texture2D bannerimg;				
	string bannerurl;
	
	void Start () { 
		// Renames the object four levels up the hierarchy, so this object needs at least four
		// ancestors.
		transform.parent.parent.parent.parent.name = "housead";		
		StartCoroutine(loadbanner()); 	
	}
		
	void OnClick () 
	{			
		print("click");
		StartCoroutine(makeclick());					
    }
	
	IEnumerator loadbanner() {	
		print(" loadhttp://mads.example/md.request.php?s="+bannerid+"&o=YOUR_OWNER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW("http://mads.example/md.request.php?s="+bannerid+"&o=YOUR_OWNER_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		yield return www;	
		
		// The reply must hold at least two "-vg-" delimiters: part 1 becomes the click URL and
		// part 2 the image URL.
		string[] arr = www.text.Split(new string[] {"-vg-"}, System.StringSplitOptions.None);
		bannerurl = arr[1];
		
		www = new WWW(arr[2]);
		
		bannerimg = new Texture2D(300,250,TextureFormat.DXT1, false);
		yield return www;
		www.LoadImageIntoTexture(bannerimg);		
		print("start "+Screen.width);
		
		newObjectWidth = bwidth;
		newObjectHeight = bheight;
		
		loadedinfo = true;
		print("loadbanner");
		gameObject.GetComponent<UITexture>().mainTexture = bannerimg;
	}
	
	IEnumerator makeclick() {	
		WWW www = new WWW(bannerurl+"&givelink=1");
		yield return www;					
		// The reply body is itself the link that gets opened.
		Application.OpenURL(www.text);
		
		StartCoroutine(loadnewbanner());
	}
	
	IEnumerator loadnewbanner() {	
		yield return new WaitForSeconds(5);
		StartCoroutine(loadbanner());
	}
		
	bool loadedinfo;
	float ratioscale;
    float newObjectWidth;
    float newObjectHeight;
}
