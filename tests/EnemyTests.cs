/*
 * Tests for the hostile machines around the player: roof turrets, wall cameras, the field-of-view
 * trigger, the security-level manager, and the cyborg's navigation and foot placement. Helpers
 * build each enemy on an inactive GameObject, fill in the fields it needs and only then activate
 * it. Tests then step time and read the player's private Health, the names in AudioSource.Started
 * and Globals.Security. Many expected aim directions point at (0, 180, 0), which is 180 above the
 * player's origin.
 */
using System.Collections.Generic;
using System.Linq;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
	FPP player;

	/// <summary>
	/// xUnit creates a new instance for each test, so every test gets a fresh player.
	/// </summary>
	public EnemyTests()
	{
		player = Player();
	}

	/// <summary>
	/// Reads the player's private Health field by name; the tests treat 100 as full health.
	/// </summary>
	int Health() { return Get<int>(player, "Health"); }

	/// <summary>
	/// A patrol speed of 0 keeps the turret from sweeping away. A precision of 100 lets its shots
	/// hurt; the firing-rate test sets it to 0 and then expects no damage.
	/// </summary>
	static RoofTurretTypeA Turret(Vector3 at)
	{
		RoofTurretTypeA turret = Level.Turret(at);
		turret.PatrolSpeed = 0;
		turret.Precision = 100;
		return turret;
	}

	/// <summary>
	/// Clip and explosion are set while the object is inactive, so the camera sees them as soon as
	/// it activates. The alarm clip is named so tests can find "Camera Alarm" in
	/// AudioSource.Started.
	/// </summary>
	static WallCameraTypeA WallCamera(Vector3 at)
	{
		var go = new GameObject("Wall Camera");
		go.SetActive(false);
		go.transform.position = at;
		go.AddComponent<AudioSource>().clip = new AudioClip("Camera Alarm", 1f);
		var camera = go.AddComponent<WallCameraTypeA>();
		camera.Explosion = Level.Make("Explosion", null, Vector3.zero);
		go.SetActive(true);
		return camera;
	}

	/// <summary>
	/// A cyborg whose feet are 20 units to either side; the foot placement looks for layer Level.
	/// </summary>
	static CyborgAgent Cyborg(Vector3 at, float yaw)
	{
		var go = new GameObject("Cyborg");
		go.SetActive(false);
		go.transform.position = at;
		go.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
		var ik = go.AddComponent<BipedIK>();
		// The feet sit 20 to the left and right of the body, so at yaw 0 a body at x 500 has feet
		// at x 480 and x 520.
		ik.references.leftFoot = Level.Make("Left Foot", go.transform, new Vector3(-20f, 0f, 0f)).transform;
		ik.references.rightFoot = Level.Make("Right Foot", go.transform, new Vector3(20f, 0f, 0f)).transform;
		var cyborg = go.AddComponent<CyborgAgent>();
		// The mask has only the Level layer's bit set, so foot placement ignores boxes on any
		// other layer.
		cyborg.FootPlacementMask = 1 << Layers.Level;
		go.SetActive(true);
		// One frame runs so the agent's startup has happened before the test takes over.
		Run(Frame);
		return cyborg;
	}

	[Fact]
	public void Job22_RoofTurretSightsShootsAndFreezesOnDeath()
	{
		RoofTurretTypeA turret = Turret(new Vector3(0f, 150f, -1500f));
		Run(0.2f);
		Assert.Contains("Turret Alert", AudioSource.Started);
		// The arms must point at the player's eye: from (0, 150, −1500) to (0, 180, 0) is (0, 30,
		// 1500).
		Assert.True(Vector3.Angle(turret.ARMS.forward, new Vector3(0f, 30f, 1500f)) < 1f);
		// Steps at most 60 frames, stopping as soon as the first shot sound has started.
		for (int i = 0; i < 60 && !AudioSource.Started.Contains("Turret Shot"); i++) Host.Step(Frame);
		Assert.True(turret.VFX.activeSelf);
		Assert.True(turret.CANNON.localPosition.z < 80f);
		// The first shot must take health from 100 down to between 1 and 45, so it lands but does
		// not kill.
		Assert.InRange(Health(), 1, 45);
		Run(1.5f);
		// A further 1.5 s of fire must kill the player, after which the turret disables itself.
		Assert.True(Health() <= 0);
		Assert.False(turret.enabled);
	}

	[Fact]
	public void RoofTurret_FiresEveryClipLengthHurtingOnlyWithinPrecision()
	{
		Turret(new Vector3(0f, 150f, -1500f)).Precision = 0;
		var shots = new List<float>();
		for (int i = 0; i < 180; i++)
		{
			int before = AudioSource.Started.Count;
			Host.Step(Frame);
			// Skip(before) looks only at sounds started during this step, so each shot is timed
			// once.
			if (AudioSource.Started.Skip(before).Contains("Turret Shot")) shots.Add(Time.time);
		}
		Assert.InRange(shots.Count, 9, 11);
		// Zip pairs each shot time with the next one, so every gap between consecutive shots must
		// be about half a second.
		Assert.All(shots.Zip(shots.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.49f, 0.57f));
		// With precision 0 every shot misses, so health stays at 100.
		Assert.Equal(100, Health());
	}

	[Fact]
	public void RoofTurret_LoseSightBehindCoverAndPast2500()
	{
		RoofTurretTypeA near = Turret(new Vector3(0f, 150f, -1500f));
		near.LoseSight = true;
		// The second turret faces the player from 2700 away, beyond the 2500 sight range in the
		// test name.
		Turret(new Vector3(0f, 150f, 2700f)).transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Run(0.2f);
		Assert.True(Get<bool>(near, "Sighted"));
		// The cover stands between the near turret and the player, spanning y −100 to 300 and x
		// −200 to 200.
		Level.Box("Cover", new Vector3(0f, 100f, -500f), new Vector3(400f, 400f, 20f), Layers.Default);
		Run(3f);
		Assert.False(Get<bool>(near, "Sighted"));
		// No shot may have started at all, not even during the first 0.2 s while the near turret
		// was sighted.
		Assert.DoesNotContain("Turret Shot", AudioSource.Started);
		Assert.Equal(100, Health());
	}

	[Fact]
	public void RoofTurret_DamageSightsRaisesSecurityAndKillsAtZero()
	{
		RoofTurretTypeA turret = Turret(new Vector3(0f, 150f, 1500f));
		RoofTurretTypeA other = Turret(new Vector3(500f, 150f, 1500f));
		// Damage must sight the turret, raise security to Low and play the alert at once, before
		// any frame runs.
		turret.SendMessage("Damage", 99);
		Assert.True(Get<bool>(turret, "Sighted"));
		Assert.Equal(Globals.SC.Low, Globals.Security);
		Assert.Contains("Turret Alert", AudioSource.Started);
		Run(Frame);
		// Unity's Object converts to false once destroyed, so these asserts check whether the
		// turret still exists: 99 damage leaves it alive, and one more point destroys it.
		Assert.True(turret);
		turret.SendMessage("Damage", 1);
		Run(Frame);
		Assert.False(turret);
		// Instantiate names its copies with "(Clone)", so this finds the spawned explosion.
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// FatalDamage destroys the turret without any damage being dealt.
		other.SendMessage("FatalDamage");
		Run(Frame);
		Assert.False(other);
	}

	[Fact]
	public void Job23_WallCameraSweepsThenTracksWhenSeen()
	{
		// The box spans y −100 to 100, so its top edge at y 100 lies below the camera's line to
		// the player's eye.
		Level.Box("Low Wall", new Vector3(0f, 0f, -100f), new Vector3(400f, 200f, 20f), Layers.Default);
		WallCameraTypeA camera = WallCamera(new Vector3(0f, 300f, -500f));
		Run(1f);
		// Unsighted, the camera must sweep, turning its yaw past 1 degree within a second.
		Assert.True(camera.transform.eulerAngles.y > 1f);
		camera.SendMessage("OnSight");
		Run(0.2f);
		Assert.True(Health() < 100);
		Light light = camera.GetComponent<Light>();
		Assert.True(light.enabled);
		float intensity = light.intensity;
		Host.Step(Frame);
		// The alarm light must change intensity from one frame to the next, so it flickers rather
		// than stays steady.
		Assert.NotEqual(intensity, light.intensity);
		Assert.Contains("Camera Alarm", AudioSource.Started);
		// The camera must aim at the eye: from (0, 300, −500) to (0, 180, 0) is (0, −120, 500).
		Assert.True(Vector3.Angle(camera.transform.forward, new Vector3(0f, -120f, 500f)) < 1f);
	}

	[Fact]
	public void WallCamera_FeetProbeOnlyPenalisesUpperProbesTrack()
	{
		BoxCollider wall = Level.Box("Wall", new Vector3(0f, 0f, -100f), Vector3.zero, Layers.Default);
		// Each tuple gives the wall's top edge and whether a sighting must hurt and must track. A
		// sight line from the camera to a point h above the player's origin crosses the wall at y
		// = 60 + 0.8h, so the feet cross at 60 and a point at 180 crosses at 204.
		foreach (var (top, hurt, track) in new[] { (0f, true, false), (100f, true, true), (180f, true, true), (250f, false, false) })
		{
			// A box centred at y 0 with height 2 × top has its upper edge at y = top.
			wall.size = new Vector3(400f, 2f * top, 20f);
			WallCameraTypeA camera = WallCamera(new Vector3(0f, 300f, -500f));
			int health = Health();
			camera.SendMessage("OnSight");
			Assert.Equal(hurt, Health() < health);
			Assert.Equal(track, Get<bool>(camera, "Sighted"));
			Object.Destroy(camera.gameObject);
			// Destroy takes effect at the end of the frame, so the frame removes this camera
			// before the next one is built.
			Run(Frame);
		}
	}

	[Fact]
	public void WallCamera_DropsTrackingPast5000()
	{
		Level.Box("Low Wall", new Vector3(0f, 0f, -100f), new Vector3(400f, 200f, 20f), Layers.Default);
		WallCameraTypeA camera = WallCamera(new Vector3(0f, 300f, -500f));
		camera.SendMessage("OnSight");
		// From (0, 300, −500) to (0, 0, 4400) is about 4909, which is inside 5000. At z 4600 the
		// depth alone is 5100, which is outside it.
		player.transform.position = new Vector3(0f, 0f, 4400f);
		Run(0.2f);
		Assert.True(camera.GetComponent<Light>().enabled);
		player.transform.position = new Vector3(0f, 0f, 4600f);
		Run(0.2f);
		Assert.False(Get<bool>(camera, "Sighted"));
		Assert.False(camera.GetComponent<Light>().enabled);
		Assert.False(camera.audio.isPlaying);
	}

	[Fact]
	public void WallCamera_ExplodesAtZeroHealthOrFatalDamageAndFreezesOnDeath()
	{
		WallCameraTypeA camera = WallCamera(new Vector3(0f, 300f, -500f));
		WallCameraTypeA other = WallCamera(new Vector3(500f, 300f, -500f));
		// 19 damage leaves the camera alive and one more destroys it, so it holds 20 health, the
		// figure Job20 subtracts from.
		camera.SendMessage("Damage", 19);
		Run(Frame);
		Assert.True(camera);
		camera.SendMessage("Damage", 1);
		Run(Frame);
		Assert.False(camera);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// Killing the player must make the other camera disable itself.
		player.SendMessage("Hurt", 200);
		Assert.False(other.enabled);
		// SendMessage also calls methods on disabled behaviours, so FatalDamage still reaches the
		// disabled camera.
		other.SendMessage("FatalDamage");
		Run(Frame);
		Assert.False(other);
	}

	[Fact]
	public void Job24_FieldOfViewSendsOnSightForThePlayerOnly()
	{
		WallCameraTypeA camera = WallCamera(new Vector3(0f, 300f, -500f));
		var fov = Level.Make("Field Of View", camera.transform, Vector3.zero).AddComponent<SecurityCameraFOV>();
		// The floor entering the trigger is not the player and must cause no damage.
		fov.SendMessage("OnTriggerEnter", GameObject.Find("Floor").collider);
		Assert.Equal(100, Health());
		fov.SendMessage("OnTriggerEnter", player.collider);
		int health = Health();
		Assert.True(health < 100);
		// Staying in the trigger must hurt again, not only entering it.
		fov.SendMessage("OnTriggerStay", player.collider);
		Assert.True(Health() < health);
	}

	[Fact]
	public void Job25_SecurityLevelsStoreAndRaise()
	{
		int raised = 0;
		// Counts raises of SET_HIGH and unsubscribes right after the call, so exactly one raise is
		// expected.
		SM.EVENT_Set_High count = () => raised++;
		SM.SET_HIGH += count;
		SM.Set_High();
		SM.SET_HIGH -= count;
		Assert.Equal(1, raised);
		Assert.Equal(Globals.SC.High, Globals.Security);
		SM.Set_Critical();
		Assert.Equal(Globals.SC.Critical, Globals.Security);
		SM.Set_Medium();
		Assert.Equal(Globals.SC.Medium, Globals.Security);
		SM.Set_Low();
		Assert.Equal(Globals.SC.Low, Globals.Security);
		SM.Set_None();
		Assert.Equal(Globals.SC.None, Globals.Security);
	}

	[Fact]
	public void Job26_CyborgWalksToThePlayerAndLooksAtHim()
	{
		CyborgAgent cyborg = Cyborg(new Vector3(0f, 0f, 600f), 90f);
		var actor = cyborg.GetComponent<Animator>();
		var agent = cyborg.GetComponent<NavMeshAgent>();
		agent.stoppingDistance = 200f;
		SM.Set_Low();
		Assert.True(actor.GetBool("Alertness - Low"));
		Assert.False(actor.GetBool("Alertness - Still"));
		// The root-motion step is set to 10 toward −z each frame. The expected agent velocity of
		// −300 along z is thirty of these steps per second.
		actor.deltaPosition = new Vector3(0f, 0f, -10f);
		// Mouse0 is held through the run while the cyborg walks.
		Input.Press(KeyCode.Mouse0);
		Run(0.5f);
		Assert.Equal(player.transform.position, agent.destination);
		Assert.InRange(actor.GetFloat("Speed"), 3f, 3.5f);
		Assert.InRange(actor.GetFloat("Direction"), 80f, 90f);
		Assert.Equal(-300f, agent.velocity.z, 1);
		Run(1f);
		Assert.True(actor.lookAtHeadWeight > 0f);
		// The body's look-at weight is expected to be a third of the head's, to four decimals.
		Assert.Equal(actor.lookAtHeadWeight / 3f, actor.lookAtBodyWeight, 4);
		// The cyborg must look at the point 180 above the player's origin.
		Assert.Equal(player.transform.position + new Vector3(0f, 180f, 0f), actor.lookAtPosition);
	}

	[Fact]
	public void Cyborg_OffMeshLinkTurnsJumpsToTheFarEndAndCompletes()
	{
		CyborgAgent cyborg = Cyborg(new Vector3(500f, 0f, 500f), 0f);
		cyborg.FootPlacement = true;
		var actor = cyborg.GetComponent<Animator>();
		var agent = cyborg.GetComponent<NavMeshAgent>();
		actor.Play("Still.Walk-Run");
		agent.isOnOffMeshLink = true;
		// The cyborg stands on the link's end point, so the far end it must reach is startPos at
		// (600, 50, 500).
		agent.currentOffMeshLinkData = new OffMeshLinkData { startPos = new Vector3(600f, 50f, 500f), endPos = new Vector3(500f, 0f, 500f) };
		Run(Frame);
		Assert.True(actor.GetBool("Off-Link"));
		// Entering the link must set Off-Link and turn foot placement off.
		Assert.False(cyborg.FootPlacement);
		// The test plays each animator state itself, and the assertions after it check what the
		// cyborg does in that state.
		actor.Play("Still.Off-Link");
		Run(Frame);
		// Turning toward x 600 from x 500, with no change along z, is a yaw of 90.
		Assert.Equal(90f, cyborg.transform.eulerAngles.y, 1);
		Run(1f);
		Assert.False(actor.GetBool("Off-Link"));
		actor.Play("Still.Jump-Link");
		Run(3f);
		Assert.Equal(new Vector3(600f, 50f, 500f), cyborg.transform.position);
		Assert.True(actor.GetBool("End-Link"));
		// After the jump the cyborg must stand exactly on the far end, with End-Link set and the
		// link finished.
		Assert.False(agent.isOnOffMeshLink);
	}

	[Fact]
	public void Cyborg_JumpLinkRisesInOneArc()
	{
		CyborgAgent cyborg = Cyborg(new Vector3(500f, 0f, 500f), 90f);
		var agent = cyborg.GetComponent<NavMeshAgent>();
		agent.isOnOffMeshLink = true;
		agent.currentOffMeshLinkData = new OffMeshLinkData { startPos = new Vector3(500f, 0f, 500f), endPos = new Vector3(800f, 0f, 500f) };
		cyborg.GetComponent<Animator>().Play("Still.Jump-Link");
		var heights = new List<float>();
		for (int i = 0; i < 30; i++)
		{
			Host.Step(Frame);
			heights.Add(cyborg.transform.position.y);
		}
		// Over 30 frames the jump from x 500 to x 800 must never dip below the ground at 0 and
		// must rise above 1.
		Assert.True(heights.Min() >= 0f && heights.Max() > 1f);
	}

	[Fact]
	public void Cyborg_FootPlacementOnGroundBelowWeightZeroWhenOff()
	{
		// The step spans x 500 to 540 and has its top at y 50, so only the right foot at x 520 is
		// over it.
		Level.Box("Step", new Vector3(520f, 25f, 500f), new Vector3(40f, 50f, 40f), Layers.Level);
		CyborgAgent cyborg = Cyborg(new Vector3(500f, 40f, 500f), 0f);
		cyborg.FootPlacement = true;
		cyborg.FootPlacementOffset = 2f;
		cyborg.FeetPlacementOffset = 1f;
		var ik = cyborg.GetComponent<BipedIK>();
		Run(Frame);
		// Both offsets add to the ground height below each foot: 50 + 2 + 1 = 53 on the step, and
		// 0 + 2 + 1 = 3 on the floor.
		Assert.Equal(new Vector3(520f, 53f, 500f), ik.GetIKPosition(AvatarIKGoal.RightFoot));
		Assert.Equal(new Vector3(480f, 3f, 500f), ik.GetIKPosition(AvatarIKGoal.LeftFoot));
		Assert.Equal(1f, ik.GetIKPositionWeight(AvatarIKGoal.RightFoot));
		cyborg.FootPlacement = false;
		Run(Frame);
		// With foot placement off, the foot's IK weight must fall to 0 within one frame.
		Assert.Equal(0f, ik.GetIKPositionWeight(AvatarIKGoal.RightFoot));
	}
}
