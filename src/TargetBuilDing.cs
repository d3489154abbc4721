/*
 * Finish trigger: any 2D collider entering it while the game is running or already over ends the
 * round as a win. Story mode shows the win menu and championship shows the race-complete menu,
 * while other modes are ignored.
 */
using UnityEngine;

public class TargetBuilDing : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		if(Main.GetSingle().gameRunctrl.gameState==GameRunCtrl.run||Main.GetSingle().gameRunctrl.gameState==GameRunCtrl.gameover)
		{
			if(Main.GetSingle().mode==Main.STORY){
				Main.GetSingle().gameRunctrl.SetGameState(GameRunCtrl.win);
				Main.GetSingle().gameRunctrl.gameRunUi.winmenu.StartShow();
			}
			if(Main.GetSingle().mode==Main.CHAMPIONSHIP)
			{
				Main.GetSingle().gameRunctrl.SetGameState(GameRunCtrl.win);
				Main.GetSingle().gameRunctrl.gameRunUi.racecompletemenu.StartShow();
			}
		}
	}
}
