/*
 * Drives the title screen: the play button slides a mode menu in, an options panel toggles against
 * that menu, and the mode buttons set Main's mode and change scene. Start subscribes all eight
 * buttons and registers this instance on the Main singleton. The story, championship and endless
 * entries check ES2 keys, sending first visits through a movie scene or showing a reset menu.
 * Every slide sets isMove and clears it through MoveOver when its panel tween completes, so the
 * play, back and option handlers ignore taps mid-slide.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class GameStartUI : MonoBehaviour {
	public Transform menu;
	public tk2dSprite suo;
	public tk2dSprite endlesssuo;
	public Transform optionmenu;
	
	public ResetStoryMenu resetmenu;
	
	public tk2dButton optionButton;
	public tk2dButton optionBackButton;
	public tk2dButton playButton;
	public tk2dButton storyButton;
	public tk2dButton championshipButton;
	public tk2dButton endlessButton;
	public tk2dButton backmainButton;
	public tk2dButton shopButton;
	
	bool isMove = false;
	bool loaded = false;
	// Use this for initialization
	void Start () {
		Main.GetSingle().gameStartUI = this;
		playButton.ButtonPressedEvent += OnPlay;
		storyButton.ButtonPressedEvent += OnStory;
		backmainButton.ButtonPressedEvent += OnBackMain;
		
		optionButton.ButtonPressedEvent += OnOption;
		optionBackButton.ButtonPressedEvent += OnOption;
		
		championshipButton.ButtonPressedEvent += OnChampion;
		shopButton.ButtonPressedEvent += OnShop;
		endlessButton.ButtonPressedEvent += OnEndless;
		if(Main.GetSingle().isMusicOn){
			Main.GetSingle().PlayMyMusic("music",1.0f);
		}
		
		// The unlock key hides both lock sprites by scaling them to zero; OnChampion and OnEndless
		// check the same key, or Main.openallmode, before letting the player in.
		if(ES2.Exists("cp.txt?tag=unlock")){
			suo.transform.localScale = new Vector3(0,0,0);
			endlesssuo.transform.localScale = new Vector3(0,0,0);
		}
	}
	
	void OnShop(tk2dButton evt){
		Shop.oldscene = Application.loadedLevelName;
		SceneChange.ChangeScene("shop");
	}
	
	void OnChampion(tk2dButton evt){
		if(ES2.Exists("cp.txt?tag=unlock")||Main.openallmode) {
			Main.GetSingle().mode = Main.CHAMPIONSHIP;
			SceneChange.ChangeScene("map");
		}
	}
	
	void OnEndless(tk2dButton evt){
		if(ES2.Exists("cp.txt?tag=unlock")||Main.openallmode) {
			Main.GetSingle().mode = Main.ENDLESS;
			Main.GetSingle().Load();
			// Fallback that asks for carselectendless again after three seconds, but only if
			// loaded is still false by then.
			StartCoroutine(secloadcheckend());
			// The first endless visit saves the flag and plays the movie scene, which is told to
			// open carselectendless next; later visits go straight there.
			if(!ES2.Exists("endless.txt?tag=isfrist")){
				ES2.Save(true,"endless.txt?tag=isfrist");
				MovieCtrl.MovieName = "endlessmove.mp4";
				MovieCtrl.openSceneName = "carselectendless";
				SceneChange.ChangeScene("movie");
				loaded = true;
			}else{
				SceneChange.ChangeScene("carselectendless");
				loaded = true;
			}
		}
	}
	
	IEnumerator secloadcheckend(){
		yield return new WaitForSeconds(3);
		if(!loaded){
			 SceneChange.ChangeScene("carselectendless");
		}
	}
	
	IEnumerator secloadcheck(){
		yield return new WaitForSeconds(3);
		if(!loaded){
			 SceneChange.ChangeScene("map");
		}
	}
	
	void OnStory(tk2dButton evt){
		Main.GetSingle().mode = Main.STORY;
		Main.GetSingle().Load();
		// From level 8 on, the reset menu opens instead and no scene is loaded.
		if(Main.GetSingle().nowLevel >= 8){
			resetmenu.Show();
		}else{
			// Same three-second fallback as the endless path, here targeting the map.
			StartCoroutine(secloadcheck());
			// The first story visit sets useAnimate and plays the intro movie, which leads to
			// mapmovie; later visits open the map with useAnimate off.
			if(!ES2.Exists("story.txt?tag=isfrist")){
				Main.GetSingle().useAnimate = true;
				ES2.Save(true,"story.txt?tag=isfrist");
				MovieCtrl.MovieName = "movie.mp4";
				MovieCtrl.openSceneName = "mapmovie";
				SceneChange.ChangeScene("movie");
				loaded = true;
			}else{
				Main.GetSingle().useAnimate = false;
				SceneChange.ChangeScene("map");
				loaded = true;
			}
		}
		
	}
	
	/// <summary>
	/// Serves both option buttons, told apart by the pressed object's name. The menu sits at y 0
	/// when shown or -30 when pushed down, and optionmenu sits at y 0 when open or 30 when hidden.
	/// The exact float checks rely on each tween ending on those targets.
	/// </summary>
	void OnOption(tk2dButton evt){
		if(isMove){
			return;
		}
		if(evt.gameObject.name == "optionButton"){
			// Options open: close them by lifting optionmenu to 30, and either bring the menu back
			// from -30 to 0 or, if the menu was away, regrow the play button.
			if(optionmenu.localPosition.y == 0){
				if(menu.localPosition.y == -30){
					isMove = true;
					HOTween.To(menu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,0.0f,-0.1f)).Ease(EaseType.EaseInBack));
					HOTween.To(optionmenu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,30.0f,-0.1f)).Ease(EaseType.EaseInBack).OnComplete(MoveOver));
				}else{
					isMove = true;
					HOTween.To(playButton.transform,0.2f,new TweenParms().Prop("localScale",new Vector3(1.0f, 1.0f, 1.0f)));
					HOTween.To(optionmenu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,30.0f,-0.1f)).Ease(EaseType.EaseInBack).OnComplete(MoveOver));
				}
			}else{
				// Options closed: push the menu to -30 if it is showing, otherwise shrink the play
				// button; optionmenu starts at y 25 and drops to 0 with an overshooting ease.
				if(menu.localPosition.y == 0){
					isMove = true;
					HOTween.To(menu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,-30.0f,-0.1f)).Ease(EaseType.EaseOutBack));
					optionmenu.transform.localPosition = new Vector3(0.0f,25.0f,0.1f);
					HOTween.To(optionmenu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,0.0f,-0.1f)).Ease(EaseType.EaseOutBack).OnComplete(MoveOver));
				}else{
					isMove = true;
					HOTween.To(playButton.transform,0.2f,new TweenParms().Prop("localScale",new Vector3(0.0f, 0.0f, 0.0f)));
					optionmenu.transform.localPosition = new Vector3(0.0f,25.0f,0.1f);
					HOTween.To(optionmenu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,0.0f,-0.1f)).Ease(EaseType.EaseOutBack).OnComplete(MoveOver));
				}
			}
		}
		
		// Close only, using the same two cases as the close branch above.
		if(evt.gameObject.name == "backButton"){
			if(menu.localPosition.y == -30){
				isMove = true;
				HOTween.To(menu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,0.0f,-0.1f)).Ease(EaseType.EaseInBack));
				HOTween.To(optionmenu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,30.0f,-0.1f)).Ease(EaseType.EaseInBack).OnComplete(MoveOver));
			}else{
				isMove = true;
				HOTween.To(playButton.transform,0.2f,new TweenParms().Prop("localScale",new Vector3(1.0f, 1.0f, 1.0f)));
				HOTween.To(optionmenu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,30.0f,-0.1f)).Ease(EaseType.EaseInBack).OnComplete(MoveOver));
			}
		}
	}
	
	void OnPlay(tk2dButton evt){
		if(isMove){
			return;
		}
		isMove = true;
		HOTween.To(playButton.transform,0.2f,new TweenParms().Prop("localScale",new Vector3(0.0f, 0.0f, 0.0f)));
		// The menu starts above at y 25 and drops to 0, with its z going from 0.1 to -0.1.
		menu.transform.localPosition = new Vector3(0.0f,25.0f,0.1f);
		HOTween.To(menu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,0.0f,-0.1f)).Ease(EaseType.EaseOutBack).OnComplete(MoveOver));
	}
	
	void OnBackMain(tk2dButton evt){
		if(isMove){
			return;
		}
		isMove = true;
		HOTween.To(playButton.transform,0.2f,new TweenParms().Prop("localScale",new Vector3(1.0f, 1.0f, 1.0f)));
		HOTween.To(menu,0.5f,new TweenParms().Prop("localPosition",new Vector3(0.0f,30.0f,-0.1f)).Ease(EaseType.EaseInBack).OnComplete(MoveOver));
	}
	
	/// <summary>
	/// Hooked only to the 0.5-second panel tweens; the 0.2-second play-button scale tweens have no
	/// callback.
	/// </summary>
	void MoveOver(){
		isMove = false;
	}
}
