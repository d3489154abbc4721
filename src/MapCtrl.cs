using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The map: shows the paths of the levels reached, the newest one popping point by point when Main asks for
/// it, every path in the championship, and then the panel whose button opens the garage.
/// </summary>
public class MapCtrl : MonoBehaviour {
	public LineData[] lines;
	public Transform lan;
	public tk2dButton goButton;

	void Awake () {
		Main.GetSingle().mapCtrl = this;
	}

	void Start () {
		goButton.ButtonPressedEvent += OnGo;
		lan.localScale = new Vector3(0,0,0);

		int reached = Main.GetSingle().nowLevel+1;
		if(Main.GetSingle().mode == Main.CHAMPIONSHIP)
		{
			reached = lines.Length;
		}
		bool animate = Main.GetSingle().useAnimate && Main.GetSingle().mode == Main.STORY && reached <= lines.Length;
		for(int i = 0; i < lines.Length; i++)
		{
			if(i < reached)
			{
				lines[i].ShowWithoutAni();
			}else{
				lines[i].Hide();
			}
		}
		if(animate)
		{
			lines[reached-1].Hide();
			lines[reached-1].Show();
		}else{
			ShowLan();
		}
	}

	public void ShowLan()
	{
		HOTween.To(lan,0.5f,new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseOutBack));
	}

	void OnGo(tk2dButton evt)
	{
		SceneChange.ChangeScene("carselect");
	}
}
