/*
 * Tests for the car's two weapons in a running story level. The gun and the launcher are built
 * inside Level.Open's callback on the car, next to zombies made by ZombieTests. Each test feeds
 * trigger enters with SendMessage and advances time. It then checks which zombies survive, how
 * many rounds are left in gunNumber, and the sounds and effects.
 */
using UnityEngine;
using Xunit;

public class GunTests : GameTest
{
	[Fact]
	public void TheGunShootsTheFirstZombieInRangeEveryShotTimeWhileRoundsLast()
	{
		GunCtrl gun = null;
		Zombie[] z = new Zombie[3];
		GameObject doll = ZombieTests.Doll();
		Level l = Level.Open(Main.STORY, null, "level1", level =>
		{
			gun = Content.Make<GunCtrl>("gunctrl", level.car.transform);
			gun.fireSprite = Content.Make<tk2dSprite>("fire", gun.transform);
			gun.gunSprite = Content.Make<tk2dSprite>("gun", gun.transform);
			// Each zombie shares the same doll made once above.
			for (int i = 0; i < 3; i++) z[i] = ZombieTests.Make(Zombie.normal, 20 + i, doll);
		});
		// The three zombies enter the gun's trigger with two rounds loaded.
		l.car.rigidbody2D.velocity = new Vector2(5, 0);
		l.car.gunNumber = 2;
		foreach (Zombie one in z) gun.SendMessage("OnTriggerEnter2D", one.collider2D);
		Player.Frame();
		// The first zombie dies on the next frame, adding 5 to monsterKill and "$5" to the kill
		// text. One round is used.
		Assert.False(z[0]);
		Assert.Equal(5, l.run.monsterKill);
		Assert.Equal("$5", l.ui.killText.Text);
		Assert.Equal(1, l.car.gunNumber);
		// The second shot comes between 0.4 and 0.6 seconds after the first. After it the rounds
		// are gone, and the third zombie survives with only two "shot" sounds played.
		Player.Run(0.4f);
		Assert.True(z[1]);
		Player.Run(0.2f);
		Assert.False(z[1]);
		Player.Run(1);
		Assert.True(z[2]);
		Assert.Equal(0, l.car.gunNumber);
		Assert.Equal(2, AudioController.Played.FindAll(a => a.audioID == "shot").Count);
	}

	[Fact]
	public void TheLauncherFiresARocketThatTurnsAlongItsFlightAndBlowsUpOnTheGround()
	{
		GunCtrl2 launcher = null;
		Zombie z = null;
		GameObject doll = ZombieTests.Doll();
		// The rocket prefab registered here is what the launcher instantiates. Its particle system
		// starts inactive.
		GameObject rocket = Player.Prefab("rocket", () =>
		{
			RocketCtrl r = Content.Make<RocketCtrl>("rocket");
			r.gameObject.AddComponent<Rigidbody2D>();
			r.danger = Content.Make<DangerCan>("dangercan", r.transform);
			r.danger.par = Content.Make<ParticleSystem>("fire", r.danger.transform);
			r.danger.par.gameObject.SetActive(false);
			return r.gameObject;
		});
		Level l = Level.Open(Main.STORY, null, "level1", level =>
		{
			launcher = Content.Make<GunCtrl2>("launcher", level.car.transform);
			launcher.rocket = rocket;
			launcher.loadTran = Content.Make("load", launcher.transform).transform;
			z = ZombieTests.Make(Zombie.normal, 20, doll);
		});
		l.car.rigidbody2D.velocity = new Vector2(10, 0);
		l.car.gunNumber = 5;
		launcher.SendMessage("OnTriggerEnter2D", z.collider2D);
		// Two enters in the same frame spend only one round, 5 → 4.
		launcher.SendMessage("OnTriggerEnter2D", z.collider2D);
		Assert.Equal(4, l.car.gunNumber);
		Player.Run(0.2f);
		RocketCtrl shot = GameObject.Find("rocket(Clone)").GetComponent<RocketCtrl>();
		// With the car moving at (10, 0), the rocket leaves at (40, 5).
		Assert.Equal(new Vector2(40, 5), shot.rigidbody2D.velocity);
		// At velocity (30, −30) the flight points 45° down. After a second the rocket's z rotation
		// is 315 degrees.
		shot.rigidbody2D.velocity = new Vector2(30, -30);
		Player.Run(1);
		Assert.Equal(315, shot.transform.rotation.eulerAngles.z, 0);
		launcher.SendMessage("OnTriggerEnter2D", z.collider2D);
		Assert.Equal(3, l.car.gunNumber);
		DangerCan can = shot.danger;
		// Hitting an object on layer 11 destroys the rocket. Its DangerCan particles play, "explo"
		// sounds and an iTween component is added to the tk2d camera.
		shot.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("ground") { layer = 11 }, Vector2.zero));
		Player.Frame();
		Assert.False(shot);
		Assert.True(can.par.isPlaying);
		Assert.Contains(AudioController.Played, a => a.audioID == "explo");
		Assert.NotNull(l.camera.tkcamera.GetComponent<iTween>());
	}
}
