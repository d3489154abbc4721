/*
 * Tests zombies in a story level: car hits, saw levels, chasing and jumping, clean-up behind the
 * camera, explosive cans and slow motion. Doll registers a ragdoll prefab and Make builds a zombie
 * by hand. Open combines them in level1 with the car at speed 20 and runs one frame. Hit supplies
 * a lone collider on a chosen layer to send as the other side of OnTriggerEnter2D. The fields
 * level and zombie carry what the level setup callback creates back to the tests.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
	/// <summary>
	/// Zombie bodylist and doll bodyList both have this many entries, and the tests index parts 2,
	/// 3, 4 and 6 of them.
	/// </summary>
	const int Parts = 13;

	/// <summary>
	/// Each doll part gets a rigidbody, hinge, sprite and blood particle system. Part 0 is the only
	/// fixed part, and the connector holds one hinge for the zombie and one for the car.
	/// </summary>
	internal static GameObject Doll()
	{
		return Player.Prefab("doll", () =>
		{
			Doll d = Content.Make<Doll>("doll");
			d.bodyList = new GameObject[Parts];
			for (int i = 0; i < Parts; i++)
			{
				JointCtrl j = Content.Make<JointCtrl>("part" + i, d.transform);
				j.gameObject.AddComponent<Rigidbody2D>();
				j.gameObject.AddComponent<HingeJoint2D>();
				j.sprite = Content.Make<tk2dSprite>("sprite", j.transform);
				j.parti = Content.Make<ParticleSystem>("blood", j.transform);
				d.bodyList[i] = j.gameObject;
			}
			d.fixBodyList = new[] { d.bodyList[0] };
			d.connectPoint = d.transform;
			Connector c = Content.Make<Connector>("connector");
			c.zombiehinge = c.gameObject.AddComponent<HingeJoint2D>();
			c.carhinge = Content.Make<HingeJoint2D>("car", c.transform);
			d.connect = c;
			return d.gameObject;
		});
	}

	public static Zombie Make(string type, float x, GameObject doll)
	{
		Zombie z = Content.Make<Zombie>("zombie");
		z.type = type;
		z.money = 5;
		z.doll = doll;
		z.gameObject.layer = 9;
		z.transform.position = new Vector3(x, 0, 0);
		z.gameObject.AddComponent<Rigidbody2D>().mass = 10;
		z.gameObject.AddComponent<BoxCollider2D>();
		z.ani = z.gameObject.AddComponent<Animator>();
		z.bodylist = new GameObject[Parts];
		for (int i = 0; i < Parts; i++)
		{
			// Index 0 is named root and the rest partN; every part has a collider and a
			// tk2dSprite.
			SpritData part = Content.Make<SpritData>(i == 0 ? "root" : "part" + i, z.transform);
			part.gameObject.AddComponent<BoxCollider2D>();
			part.sprite = part.gameObject.AddComponent<tk2dSprite>();
			z.bodylist[i] = part.gameObject;
		}
		return z;
	}

	Level level;
	Zombie zombie;

	Zombie Open(string type, float x = 30)
	{
		GameObject doll = Doll();
		// The zombie must be made inside the level callback, so it is stored in the zombie field
		// and returned after the first frame.
		level = Level.Open(Main.STORY, null, "level1", l => zombie = Make(type, x, doll));
		level.car.rigidbody2D.velocity = new Vector2(20, 0);
		Player.Frame();
		return zombie;
	}

	static Collider2D Hit(int layer)
	{
		GameObject g = new GameObject("hit") { layer = layer };
		return g.AddComponent<BoxCollider2D>();
	}

	[Fact]
	public void AZombieHitByTheCarPaysSlowsTheCarAndLeavesARagDoll()
	{
		Zombie z = Open(Zombie.normal);
		Doll doll = z.dolll;
		// Until hit, the doll stays inactive, the root part's renderer is off and the zombie walks
		// at -10.
		Assert.False(doll.gameObject.activeSelf);
		Assert.False(z.bodylist[0].renderer.enabled);
		Assert.Equal(-10, z.rigidbody2D.velocity.x);
		z.SendMessage("OnTriggerEnter2D", Hit(8));
		Player.Frame();
		Assert.False(z);
		Assert.True(doll.gameObject.activeSelf && doll.isUse);
		// A layer 8 hit costs the car 1 of its 20 speed and adds the zombie's money of 5 to
		// monsterKill and the kill text. The doll takes the zombie's place at (30, 0, 0).
		Assert.Equal(19, level.car.rigidbody2D.velocity.x, 3);
		Assert.Equal(5, level.run.monsterKill);
		Assert.Equal("$5", level.ui.killText.Text);
		Assert.Contains(AudioController.Played, a => a.audioID == "splat");
		Assert.Equal(new Vector3(30, 0, 0), doll.bodyList[3].transform.position);
	}

	[Theory]
	[InlineData(0, 19f, 0f)]
	[InlineData(1, 19.6f, 0.5f)]
	[InlineData(2, 19.9f, 0.5f)]
	public void TheSawSlowsTheCarLessAtEachLevelAndBleeds(int sawLevel, float speed, float blood)
	{
		Zombie z = Open(Zombie.stand);
		level.car.sawLevel = sawLevel;
		level.car.sawCtrl = level.car.saws[1].GetComponent<SawCtrl>();
		z.SendMessage("OnTriggerEnter2D", Hit(13));
		Assert.Equal(speed, level.car.rigidbody2D.velocity.x, 3);
		Assert.Equal(blood, level.car.sawCtrl.bloodalpha, 3);
		Assert.Equal(sawLevel == 2, AudioController.Played.Exists(a => a.audioID == "saw"));
		Assert.Equal(sawLevel == 1, z.dolll.bodyList[6].GetComponent<JointCtrl>().parti.maxParticles == 10);
		Player.Frame();
		Assert.Equal(sawLevel == 2, z.dolll.bodyList[4].GetComponent<HingeJoint2D>() == null);
	}

	[Fact]
	public void AChaseZombieWaitsOffStageRunsAfterTheCarAndJumps()
	{
		Zombie z = Open(Zombie.chase, 0);
		// A chase zombie waits on layer 18 at y -1000000 until the car at x 40 is near. It then
		// drops to y 0 and runs at between 26 and 40.
		Assert.Equal(18, z.gameObject.layer);
		Assert.Equal(-1000000, z.transform.position.y);
		level.car.transform.position = new Vector3(40, 0, 0);
		Player.Run(0.04f);
		Assert.Equal(0, z.transform.position.y);
		Assert.Equal("run", z.ani.playing);
		Assert.InRange(z.rigidbody2D.velocity.x, 26, 40);
		Assert.Equal(-20, z.rigidbody2D.velocity.y);
		level.car.transform.position = new Vector3(10, 0, 0);
		Player.Frame();
		Assert.Equal(Zombie.jump, z.type);
		Assert.Contains("jump", z.ani.triggers);
		// With the car moved to x 10, it turns into a jump zombie, and its upward speed scales as
		// 0.5 * 10 / chaseSpeed * 40.
		Assert.Equal(0.5f * 10 / z.chaseSpeed * 40, z.rigidbody2D.velocity.y, 2);
		z.SendMessage("OnTriggerEnter2D", Hit(11));
		Player.Frame();
		Assert.False(z);
		Assert.Equal(30, z.dolll.bodyList[2].rigidbody2D.velocity.x);
	}

	[Fact]
	public void AZombieFarBehindTheCameraIsRemovedWithItsDoll()
	{
		// Placed at x -40, the zombie and its doll are both destroyed within one frame.
		Zombie z = Open(Zombie.normal, -40);
		Doll doll = z.dolll;
		Player.Frame();
		Assert.False(z);
		Assert.False(doll);
	}

	[Fact]
	public void AViewZombieIsGreyAndWalks()
	{
		Zombie z = Open("view", 40);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), z.bodylist[1].GetComponent<SpritData>().sprite.color);
		float x = z.transform.position.x;
		Player.Run(1);
		// A view zombie is tinted 0.2 grey and moves 10 units left in one second.
		Assert.Equal(x - 10, z.transform.position.x, 1);
	}

	[Fact]
	public void AHardHitExplodesTheCanAndItsBlastThrowsCratesAndZombies()
	{
		Player.Prefab("exploeffect", () => Content.Make("exploeffect"));
		DangerCan can = null;
		Box crate = null;
		GameObject doll = Doll();
		Level l = Level.Open(Main.STORY, null, "level1", _ =>
		{
			can = Content.Make<DangerCan>("dangercan");
			can.transform.position = new Vector3(40, 0, 0);
			can.gameObject.AddComponent<Rigidbody2D>();
			can.gameObject.AddComponent<BoxCollider2D>();
			crate = Content.Make<Box>("crate");
			crate.gameObject.layer = 12;
			crate.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			crate.gameObject.AddComponent<BoxCollider2D>();
			crate.transform.position = new Vector3(44, 3, 0);
			zombie = Make(Zombie.normal, 45, doll);
		});
		Zombie z = zombie;
		// Trigger contacts give the can its blast targets. A car collision at relative speed 5
		// leaves it whole, while 11 explodes it, shrinking it to zero scale and spawning the
		// effect.
		can.SendMessage("OnTriggerEnter2D", crate.collider2D);
		can.SendMessage("OnTriggerEnter2D", z.collider2D);
		can.SendMessage("OnCollisionEnter2D", new Collision2D(l.car.gameObject, new Vector2(-5, 0)));
		Assert.Equal(Vector3.one, can.transform.localScale);
		can.SendMessage("OnCollisionEnter2D", new Collision2D(l.car.gameObject, new Vector2(-11, 0)));
		Assert.Equal(Vector3.zero, can.transform.localScale);
		Assert.NotNull(GameObject.Find("exploeffect(Clone)"));
		Assert.Contains(AudioController.Played, a => a.audioID == "explo");
		Player.Frame();
		// (0.8, 0.6) is the unit vector from the can at (40, 0) to the crate at (44, 3), 5 units
		// away, so the blast throws the crate at speed 26 along it. The can itself is destroyed a
		// frame later.
		Assert.Equal(new Vector2(0.8f, 0.6f) * 26, crate.rigidbody2D.velocity);
		Assert.False(z);
		Assert.True(z.dolll.gameObject.activeSelf);
		Assert.True(can);
		Player.Frame();
		Assert.False(can);
	}

	[Fact]
	public void SlowMotionSlowsTimeHoldsAndComesBack()
	{
		// Time scale stays at 0.2 through 0.9 s, is partway back, between 0.6 and 0.8, at 4.5 s,
		// and is 1 again by 6.5 s.
		M.timeManager.SlowMotion(0.2f, 1, 5);
		Assert.Equal(0.2f, Time.timeScale);
		Player.Run(0.9f);
		Assert.Equal(0.2f, Time.timeScale);
		Player.Run(3.6f);
		Assert.InRange(Time.timeScale, 0.6f, 0.8f);
		Player.Run(2);
		Assert.Equal(1, Time.timeScale);
	}
}
