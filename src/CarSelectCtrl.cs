/*
 * Runs the car selection screen for story, endless and championship modes. Awake picks the
 * starting car, loads saved car data and, in championship, the level's money, then snaps the car
 * row to that car. The arrow buttons move nowIndex and slide the row, and Update shows or hides
 * the buttons from the current car's state. The map and go buttons write nowCar and nowIndex into
 * the shared Main singleton before changing scene. Each of those changes, and the shop button,
 * hands SceneChange the name SaveAllData together with this object.
 */
using UnityEngine;
using System.Collections;

public class CarSelectCtrl : MonoBehaviour {
	public tk2dButton	rightButton;
	public tk2dButton leftButton;
	public tk2dButton mapButton;
	public tk2dButton goButton;
	public tk2dButton shopButton;
	public Transform carsTransform;
	/// <summary>
	/// Car slots in carousel order. nowIndex indexes this array, and slot i sits 40 units to the
	/// right of slot 0.
	/// </summary>
	public CarSelectSprite[]	cars;
	public UpLevelSpriteCtrl[] upList;
	public int nowIndex;
	public EasyFontTextMesh moneyText;
	public CarData nowCar;

	/// <summary>
	/// Indexed by championship level: the car used at that level, and the starting money for it.
	/// </summary>
	public int[] championcaridlist;
	public int[] championmoneylise;

	/// <summary>
	/// Set once OnMap has requested a scene change. secloadcheck reads it as its fallback signal.
	/// </summary>
	bool loaded;
	// Use this for initialization
	void Awake () {
		Main.GetSingle ().carselect = this;
		Main.GetSingle ().PlayMyMusic ("music",2);

		// Story and endless share one save file and let the player browse every car, starting from
		// the last car chosen.
		if(Main.GetSingle().mode == Main.STORY ||  Main.GetSingle().mode == Main.ENDLESS)
		{
			shopButton.ButtonPressedEvent +=OnShop;

			for(int i = 0; i  < cars.Length;i++)
			{
				cars[i].cardata.LoadData("story.txt");
				cars[i].Init();
			}

			nowIndex = Main.GetSingle().carid;

			// A zero-length tween snaps the row so the chosen car is centred. For example,
			// nowIndex 2 moves the row to x = -80.
			Holoville.HOTween.HOTween.To (carsTransform,0,new Holoville.HOTween.TweenParms().Prop ("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(-nowIndex*40)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
			
			nowCar = cars[nowIndex].cardata;

			
		}	
		// Championship locks the car to the level's entry and hides the shop and arrow buttons by
		// scaling them to zero.
		if(Main.GetSingle().mode == Main.CHAMPIONSHIP)
		{	
			shopButton.transform.localScale = new Vector3(0,0,0);
			leftButton.gameObject.transform.localScale = new Vector3(0,0,0);
			rightButton.gameObject.transform.localScale  = new Vector3(0,0,0);

			nowIndex = championcaridlist[Main.GetSingle().championlevel];
			
			cars[nowIndex].cardata.CpLoadData();
			cars[nowIndex].Init();

			// Money is kept per level under a key such as "cp.txt?tag=3money" for level 3. On
			// first entry the configured amount is seeded and saved, and after that the saved
			// value is reused.
			if(!ES2.Exists("cp.txt?tag="+Main.GetSingle().championlevel+"money"))
			{
				Main.GetSingle().money = championmoneylise[Main.GetSingle().championlevel];
				ES2.Save(Main.GetSingle().money,"cp.txt?tag="+Main.GetSingle().championlevel+"money");
			}
			else
			{
				Main.GetSingle().money = ES2.Load<int>("cp.txt?tag="+Main.GetSingle().championlevel+"money");
			}

			Holoville.HOTween.HOTween.To (carsTransform,0,new Holoville.HOTween.TweenParms().Prop ("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(-nowIndex*40)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
		
			nowCar = cars[nowIndex].cardata;

		}
		// The car is only recorded if no car is in Main yet, so an earlier choice is kept.
		if(Main.GetSingle().nowcarData == null)
		{
			Main.GetSingle().nowcarData = nowCar;
		}

		FreshList ();
	}

	public void OnShop(tk2dButton evt)
	{
		Shop.oldscene = Application.loadedLevelName;

		SceneChange.ChangeSceneWithFun ("shop","SaveAllData",this.gameObject);
	}


	/// <summary>
	/// Redraws every upgrade entry. Called after nowCar changes so the entries reflect the selected
	/// car.
	/// </summary>
	public void FreshList()
	{
		print ("fresh list");
		for(int i = 0; i < upList.Length;i++)
		{
			upList[i].Fresh();
		}
	}

	/// <summary>
	/// Story and endless save every car plus Main's own data. Championship saves only the level's
	/// money and the one car in use.
	/// </summary>
	public void SaveAllData()
	{
		if(Main.GetSingle().mode == Main.STORY ||  Main.GetSingle().mode == Main.ENDLESS)
		{
			for(int i = 0; i  < cars.Length;i++)
			{
				cars[i].cardata.SaveData("story.txt");
			}
			Main.GetSingle().Save();
		}
		if(Main.GetSingle().mode == Main.CHAMPIONSHIP)
		{	
			ES2.Save(Main.GetSingle().money,"cp.txt?tag="+Main.GetSingle().championlevel+"money");

			cars[nowIndex].cardata.CpSaveData();
		}

	}

	/// <summary>
	/// Slides the mainView panel to vec over 0.6 seconds with the given easing.
	/// </summary>
	public void MainViewMove(Vector3 vec,Holoville.HOTween.EaseType f)
	{
		Holoville.HOTween.HOTween.To (mainView, 0.6f,new Holoville.HOTween.TweenParms().Prop ("localPosition", vec).Ease(f));
	}

	public Transform mainView;
	void Start () {
	
		rightButton.ButtonDownEvent +=OnRight;
		leftButton.ButtonDownEvent +=OnLeft;
		mapButton.ButtonPressedEvent +=OnMap;
		goButton.ButtonPressedEvent +=OnGo;
		
		// Repeats the Awake positioning as a short 0.1-second tween, after the button handlers are
		// attached.
		Holoville.HOTween.HOTween.To (carsTransform,0.1f,new Holoville.HOTween.TweenParms().Prop ("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(-nowIndex*40)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
	}
	
	/// <summary>
	/// The fallback coroutine starts before the scene request, so a scene is still loaded if the
	/// request does not set loaded.
	/// </summary>
	void OnMap(tk2dButton evt)
	{
		StartCoroutine (secloadcheck ());

		if(Main.GetSingle().mode == Main.STORY ||  Main.GetSingle().mode == Main.CHAMPIONSHIP)
		{
			SaveAllData ();
			
			Main.GetSingle().useAnimate = false;
			Main.GetSingle().nowcarData = nowCar;
			Main.GetSingle().carid = nowIndex;
			SceneChange.ChangeSceneWithFun ("map","SaveAllData",this.gameObject);
			loaded = true;
		
		}
		if(Main.GetSingle().mode == Main.ENDLESS)
		{
			SaveAllData ();

			Main.GetSingle().useAnimate = false;
			Main.GetSingle().nowcarData = nowCar;
			Main.GetSingle().carid = nowIndex;
			SceneChange.ChangeSceneWithFun ("gamestart","SaveAllData",this.gameObject);
			loaded = true;
		}
	}

	/// <summary>
	/// After three seconds, if loaded is still false, it loads the mode's destination scene
	/// directly without saving.
	/// </summary>
	IEnumerator secloadcheck()
	{
		yield return new WaitForSeconds(3);
		
		if(!loaded)
		{
			if(Main.GetSingle().mode == Main.STORY ||  Main.GetSingle().mode == Main.CHAMPIONSHIP)
			{
				SceneChange.ChangeScene ("map");
			}else{
				SceneChange.ChangeScene ("gamestart");
			}
		}
	}
	
	/// <summary>
	/// Level scenes are numbered from 1. For example, nowLevel 0 loads "level1", and championlevel
	/// follows the same rule.
	/// </summary>
	void OnGo(tk2dButton evt)
	{
		if(Main.GetSingle().mode == Main.CHAMPIONSHIP)
		{
			
			Main.GetSingle().nowcarData = nowCar;
			
			SceneChange.ChangeSceneWithFun ("level"+(Main.GetSingle().championlevel+1),"SaveAllData",this.gameObject);
		}
		if(Main.GetSingle().mode == Main.STORY ||  Main.GetSingle().mode == Main.ENDLESS)
		{
			Main.GetSingle().nowcarData = nowCar;
			Main.GetSingle().carid = nowIndex;

			if(Main.GetSingle().mode == Main.STORY)
				SceneChange.ChangeSceneWithFun("level"+(Main.GetSingle().nowLevel+1),"SaveAllData",this.gameObject);
			if(Main.GetSingle().mode == Main.ENDLESS)
				SceneChange.ChangeSceneWithFun("endless","SaveAllData",this.gameObject);
		}
		
	}
	
	/// <summary>
	/// Does nothing at the last car. Any running slide is killed first so the one-second tween
	/// starts from the row's current position.
	/// </summary>
	void OnRight(tk2dButton evt)
	{
		if(nowIndex < cars.Length-1)
		{
			nowIndex++;
			
			Holoville.HOTween.HOTween.Kill(carsTransform);
			Holoville.HOTween.HOTween.To(carsTransform,1f,new Holoville.HOTween.TweenParms().Prop ("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(-nowIndex*40)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
			
			nowCar = cars[nowIndex].cardata;

			FreshList();
		}
	}
	void OnLeft(tk2dButton evt)
	{
		if(nowIndex > 0)
		{
			nowIndex--;
			Holoville.HOTween.HOTween.Kill(carsTransform);
			Holoville.HOTween.HOTween.To(carsTransform,1f,new Holoville.HOTween.TweenParms().Prop ("localPosition",new Holoville.HOTween.Plugins.PlugVector3X(-nowIndex*40)).Ease(Holoville.HOTween.EaseType.EaseOutBack));
			
			nowCar = cars[nowIndex].cardata;
			
			FreshList();
		}
	}
	
	void Update () {
		// The money text and button visibility are recomputed every frame, so money changes show
		// up without extra calls.
		moneyText.Text ="$"+Main.ReturnMoneytxt(Main.GetSingle().money);
		
		if(Main.GetSingle().mode == Main.STORY ||  Main.GetSingle().mode == Main.ENDLESS)
		{
			// A locked car hides the go button by scaling it to zero. Buying the car is the only
			// way past this screen.
			if(!nowCar.isUnlock)
			{
				goButton.transform.localScale = new Vector3(0,0,0);
			}else{
				goButton.transform.localScale = new Vector3(1,1,1);
			}
			// The arrows are hidden at the row's ends. With a single car, index 0 is also the
			// last, so the first branch wins: left is shown and right is hidden.
			if(nowIndex == cars.Length-1)
			{
				leftButton.transform.localScale = new Vector3(1,1,1);
				rightButton.transform.localScale = new Vector3(0,0,0);
			}else if(nowIndex == 0)
			{
				rightButton.transform.localScale = new Vector3(1,1,1);
				leftButton.transform.localScale = new Vector3(0,0,0);
			}else{
				rightButton.transform.localScale = new Vector3(1,1,1);
				leftButton.transform.localScale = new Vector3(1,1,1);
			}
			
		}
	}
}
