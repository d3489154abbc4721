/*
 * Runs the level-complete screen. StartShow pans the game camera to the track end, then calls
 * Show, which pays out the run's cash, freezes time and slides this panel in. The OK button
 * advances and saves the level, then changes scene.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class WinMenu : MonoBehaviour {

    public tk2dButton okButton;
    public EasyFontTextMesh text;
    public Transform[] picList;
    public void StartShow()
    {
        //gameover镜头运动
        Vector3 endpos = Main.GetSingle().gameRunctrl.end.position;
      // The tween waits 3 seconds and then moves for 2, keeping the camera's own z so that only x
      // and y change.
      HOTween.To(Main.GetSingle().gameRunctrl.carCamera.tkcamera.transform, 2f, 
          new TweenParms().Prop("position", new Vector3(endpos.x, endpos.y, Main.GetSingle().gameRunctrl.carCamera.tkcamera.transform.position.z)).
          Ease(EaseType.Linear).Delay(3).OnComplete(()=> 
          {
              Show();
          }));
        // OK is hooked up here, so StartShow must be called once before the button does anything.
        okButton.ButtonPressedEvent += OnOk;
    }

    public void Show()
    {
        Object.Instantiate(Resources.Load("housead"));
        Main.GetSingle().showads();
        // Payout is distan × distanMoney / 4 plus monsterKill; for example, 400 × 2 / 4 + 30 =
        // 230.
        Main.GetSingle().AddMoney((int)(Main.GetSingle().gameRunctrl.gameRunUi.distan * Main.GetSingle().gameRunctrl.distanMoney/4 + Main.GetSingle().gameRunctrl.monsterKill));
        // Time scale 0 pauses the game, so the slide-in tween uses TimeScaleIndependentUpdate;
        // OnOk sets it back to 1.
        Time.timeScale = 0;
        transform.localPosition = new Vector3(0, 25, 0);
        HOTween.To(transform, 0.5f, new TweenParms().Prop("localPosition",new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        for(int index = 0; index < picList.Length; index++)
        {
            // Pictures whose index is above nowLevel are hidden by scaling them to zero.
            if(index > Main.GetSingle().nowLevel)
            {
                picList[index].localScale = new Vector3(0, 0, 0);
            }
        }

        text.Text = "Distance:$" + Main.ReturnMoneytxt((int)(Main.GetSingle().gameRunctrl.gameRunUi.distan * Main.GetSingle().gameRunctrl.distanMoney / 4f)) + "\nMonsters Kill:$" + Main.ReturnMoneytxt(Main.GetSingle().gameRunctrl.monsterKill) + "\nTotal Cash:$" +
            Main.ReturnMoneytxt((int)(Main.GetSingle().gameRunctrl.gameRunUi.distan * Main.GetSingle().gameRunctrl.distanMoney / 4f + Main.GetSingle().gameRunctrl.monsterKill));
    }

    void OnOk(tk2dButton bt)
    {
        Main.GetSingle().nowLevel++;
        Main.GetSingle().useAnimate = true;
        Main.GetSingle().Save();
        Time.timeScale = 1;
        // nowLevel has already been incremented and saved, so finishing the level at index 7 goes
        // to "missoncomplete" instead of "map".
        if (Main.GetSingle().nowLevel >= 8)
        {
            SceneChange.ChangeScene("missoncomplete");
            return;
        }

        SceneChange.ChangeScene("map");
    }
}
