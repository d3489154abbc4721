/*
 * Drives small game parts directly and checks each one's effect after one or a few frames. Most
 * objects are made with new GameObject and fed by hand: collisions as OnCollisionStay2D or
 * OnCollisionEnter2D messages, and input through Input.acceleration. Live places a part inside a
 * scene instead, so the last case can check that a reload removes it while a DonDe object stays.
 */
using UnityEngine;
using Xunit;

public class BitsTests : GameTest
{
	/// <summary>
	/// Makes the component as content of the scene "bits" and loads that scene. The component
	/// belongs to the scene, so a later Load of "bits" destroys it.
	/// </summary>
	static T Live<T>(string name) where T : Component
	{
		T made = null;
		Player.Scene("bits", () => made = Content.Make<T>(name));
		Player.Load("bits");
		return made;
	}

	[Fact]
	public void SawBloodFadesTheTextureScrollsAndWrapsAndTheSawSpins()
	{
		SawCtrl saw = new GameObject("saw").AddComponent<SawCtrl>();
		saw.blood = new[] { saw.gameObject.AddComponent<tk2dSprite>() };
		saw.lineBlood = new[] { saw.gameObject.AddComponent<RageSpline>() };
		saw.AddBlood(0.7f);
		saw.AddBlood(0.7f);
		Saw scroll = new GameObject("scroll").AddComponent<Saw>();
		scroll.im = new Material();
		scroll.speed = 0.6f;
		SawAniCtrl1 spin = new GameObject("spin").AddComponent<SawAniCtrl1>();
		spin.saw = spin.transform;
		spin.rotationSpeed = 90;
		Player.Run(1);
		// Two doses of 0.7 and one second are expected to give 0.9, which fits the sum capped at 1
		// and lowered by 0.1 a second. The ten seconds that follow bring it to 0.
		Assert.Equal(0.9f, saw.blood[0].color.a, 2);
		Assert.Equal(0.9f, saw.lineBlood[0].outlineColor1.a, 2);
		// A speed of 0.6 over 1 s gives an offset of 0.6. After 1.7 s in all the offset would be
		// 1.02, which wraps to 0.02, inside the range asserted below.
		Assert.Equal(0.6f, scroll.im.offsets["_MainTex"].x, 2);
		Assert.Equal(90, spin.transform.rotation.eulerAngles.z, 1);
		Player.Run(0.7f);
		Assert.InRange(scroll.offset.x, 0, 0.1f);
		Player.Run(9);
		Assert.Equal(0, saw.bloodalpha);
	}

	[Fact]
	public void BodiesSettleOnTheGroundAndOnlyHardLandingsSound()
	{
		CrashOverCtrl body = new GameObject("body").AddComponent<CrashOverCtrl>();
		body.gameObject.AddComponent<Rigidbody2D>();
		JointCtrl joint = new GameObject("joint").AddComponent<JointCtrl>();
		joint.gameObject.AddComponent<Rigidbody2D>();
		GameObject ground = new GameObject("ground") { layer = 11 };
		body.SendMessage("OnCollisionStay2D", new Collision2D(new GameObject("air"), Vector2.zero));
		// Touching an object on layer 0 leaves the body on layer 0. Touching the layer-11 ground
		// moves both parts to layer 10 after a frame.
		Assert.Equal(0, body.gameObject.layer);
		body.SendMessage("OnCollisionStay2D", new Collision2D(ground, Vector2.zero));
		joint.SendMessage("OnCollisionStay2D", new Collision2D(ground, Vector2.zero));
		Player.Frame();
		Assert.Equal(10, body.gameObject.layer);
		Assert.Equal(10, joint.gameObject.layer);
		joint.gameObject.AddComponent<HingeJoint2D>();
		joint.parti = Content.Make<ParticleSystem>("blood", joint.transform);
		joint.SendMessage("OnCollisionStay2D", new Collision2D(ground, new Vector2(0, 30)));
		// With a hinge joint attached, a contact with (0, 30) as its second argument sets the
		// blood particles' start lifetime to 0.1.
		Assert.Equal(0.1f, joint.parti.startLifetime);

		DecteWheelHitRoad wheel = new GameObject("wheel").AddComponent<DecteWheelHitRoad>();
		// A contact at -29 plays no "hitroad" but one at -31 does, so the threshold lies between
		// those magnitudes.
		wheel.SendMessage("OnCollisionEnter2D", new Collision2D(ground, new Vector2(0, -29)));
		Assert.DoesNotContain(AudioController.Played, a => a.audioID == "hitroad");
		wheel.SendMessage("OnCollisionEnter2D", new Collision2D(ground, new Vector2(0, -31)));
		Assert.Contains(AudioController.Played, a => a.audioID == "hitroad");
	}

	[Fact]
	public void ExplosionForcesFallOffWithDistanceAndTheUpliftIsTheSameForAll()
	{
		Rigidbody2D body = new GameObject("body").AddComponent<Rigidbody2D>();
		body.transform.position = new Vector3(4, 0, 0);
		body.AddExplosionForce(100, Vector3.zero, 10);
		// At 4 units from the centre, inside radius 10, force 100 gives 1.2 along x. An upward
		// modifier of 5 adds 1 in y. At 15 units, outside the radius, nothing changes.
		Assert.Equal(new Vector2(1.2f, 0), body.velocity);
		body.velocity = Vector2.zero;
		body.AddExplosionForce(100, Vector3.zero, 10, 5);
		Assert.Equal(new Vector2(1.2f, 1), body.velocity);
		body.velocity = Vector2.zero;
		body.transform.position = new Vector3(15, 0, 0);
		body.AddExplosionForce(100, Vector3.zero, 10);
		Assert.Equal(Vector2.zero, body.velocity);
	}

	[Fact]
	public void SmallPartsDoWhatTheirCommentsSay()
	{
		Tendon tendon = Live<Tendon>("tendon");
		tendon.obj1 = new GameObject("a").transform;
		tendon.obl2 = new GameObject("b").transform;
		tendon.obl2.position = new Vector3(10, 0, 0);
		tendon.anchor1 = new Vector3(1, 0, 0);
		tendon.changeValue = 0.5f;
		wheel w = new GameObject("wheel").AddComponent<wheel>();
		w.Target = new GameObject("target").transform;
		w.Target.localRotation = Quaternion.Euler(0, 0, 30);
		SetLayer layer = new GameObject("layer").AddComponent<SetLayer>();
		layer.gameObject.AddComponent<Renderer>();
		dao d = new GameObject("dao").AddComponent<dao>();
		d.t = d.gameObject.AddComponent<Ferr2D_Path>();
		d.t.pathVerts.AddRange(new[] { new Vector2(0, 0), new Vector2(10, 4) });
		Gtext g = new GameObject("gtext").AddComponent<Gtext>();
		g.gameObject.AddComponent<GUIText>();
		Input.acceleration = new Vector3(0.1f, -1, 0);
		DonDe keep = new GameObject("keep").AddComponent<DonDe>();
		Player.Frame();
		// The tendon sits at obj1 plus anchor1, (1, 0, 0). Its x scale is the 9 units from there
		// to obl2 times changeValue 0.5, giving 4.5.
		Assert.Equal(new Vector3(1, 0, 0), tendon.transform.position);
		Assert.Equal(new Vector3(4.5f, 4, 1), tendon.transform.localScale);
		Assert.Equal(30, w.transform.localRotation.eulerAngles.z, 2);
		Assert.Equal("bg", layer.renderer.sortingLayerName);
		// The dao moves to the midpoint (5, 2) of its two path vertices, and the vertices shift by
		// the same amount, so the first becomes (-5, -2).
		Assert.Equal(new Vector3(5, 2, 0), d.transform.position);
		Assert.Equal(new Vector2(-5, -2), d.t.pathVerts[0]);
		Assert.Equal("(0.1, -1.0, 0.0)", g.GetComponent<GUIText>().text);
		Player.Load("bits");
		Assert.True(keep);
		Assert.False(tendon);
	}
}
