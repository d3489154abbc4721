using UnityEngine;

/// <summary>
/// A level's run. It starts ready, runs once no tutorial holds it, and ends in gameover when the car has
/// stood still for stopTime seconds; then the lose menu shows, after the endless pay.
/// </summary>
public class GameRunCtrl : MonoBehaviour {
	public static string howtoplay = "howtoplay";
	public static string ready = "ready";
	public static string run = "run";
	public static string win = "win";
	public static string gameover = "gameover";

	public string gameState = ready;
	public CarCtrl car;
	public CarCamera carCamera;
	public GameRunUI gameRunUi;
	public Transform end;
	public RunnerCtrl runner;
	public int distanMoney = 1;
	public int monsterKill;
	public float stopTime = 3;
	public float stopSpeed = 0.5f;
	float stillTime;

	void Awake () {
		Main.GetSingle().gameRunctrl = this;
		gameState = ready;
	}

	void Start () {
		Main.GetSingle().attack++;
	}

	public void SetGameState(string state)
	{
		gameState = state;
	}

	void Update () {
		if(gameState == ready)
		{
			SetGameState(run);
		}
		if(gameState == run)
		{
			if(car.rigidbody2D.velocity.magnitude < stopSpeed)
			{
				stillTime += Time.deltaTime;
			}else{
				stillTime = 0;
			}
			if(stillTime > stopTime)
			{
				SetGameState(gameover);
				if(Main.GetSingle().mode == Main.ENDLESS)
				{
					Main.GetSingle().AddMoney(runner.ReturnMoney());
				}
				gameRunUi.losemenu.Show();
			}
		}
	}
}
