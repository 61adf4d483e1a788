using UnityEngine;

/// <summary>
/// The host's part of a level: builds the objects the editor's scene would hold, with their fields
/// set before they wake, and reports contacts, which the engine stand-in does not detect.
/// </summary>
public static class Level
{
	public static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static AudioClip Clip(string name, float length) { return new AudioClip(name, length); }

	public static AudioClip[] Clips(string name, int count, float length)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Clip(name + " " + i, length);
		return clips;
	}

	/// <summary>
	/// A solid box whose top face is at the given height.
	/// </summary>
	public static BoxCollider Box(string name, Vector3 center, Vector3 size, int layer)
	{
		var box = new GameObject(name) { layer = layer }.AddComponent<BoxCollider>();
		box.transform.position = center;
		box.size = size;
		return box;
	}

	/// <summary>
	/// The first scene's Systems object: key bindings and the hardware check.
	/// </summary>
	public static GameObject Systems()
	{
		var systems = new GameObject("Systems") { tag = Tags.Systems };
		systems.SetActive(false);
		systems.AddComponent<Inputs>().Click = Clip("Click", 0.1f);
		systems.AddComponent<Performance>();
		systems.SetActive(true);
		return systems;
	}

	/// <summary>
	/// The player rig: _PLAYER > PLAYER (controller, FPP and its sound) > VOICE and the Main Camera
	/// (vp_FPSCamera, ACT, the hands and weapon cameras, the HUD, BLOOD, the animated hands with four
	/// glove renderers) > the hand trigger (HighLightTrigger with Hand, Aim, Fire, Spring and PhotonBeam).
	/// </summary>
	public static FPP Player(Vector3 feet)
	{
		var root = new GameObject("_PLAYER");
		root.SetActive(false);
		var player = Make("PLAYER", root.transform, feet);
		player.tag = Tags.Player;
		player.layer = Layers.Player;
		var body = player.AddComponent<CharacterController>();
		body.radius = 40f;
		body.height = 200f;
		body.center = new Vector3(0f, 100f, 0f);

		var camera = Make("Main Camera", player.transform, Vector3.zero);
		camera.tag = "MainCamera";
		camera.AddComponent<vp_FPSCamera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<CameraLowEnd>();
		camera.AddComponent<Vignetting>();
		camera.AddComponent<ColorCorrectionCurves>().enabled = false;
		camera.AddComponent<CameraFadeOut>().enabled = false;
		Make("Camera - Hands", camera.transform, Vector3.zero).AddComponent<Camera>();
		Make("Camera - Weapons", camera.transform, Vector3.zero).AddComponent<Camera>();

		var hands = Make("Hands", camera.transform, Vector3.zero).AddComponent<Animation>();
		foreach (string clip in new[] { "Remove Glove", "Equip Glove", "Hold", "Drop", "Interact", "Touch Panel", "Pulsefire Shot" })
			hands.AddClip(new AnimationClip(clip, 0.8f), clip);
		foreach (string clip in new[] { "Idle", "Pulser Idle", "Psychic Pulse", "Pulsefire Aim" })
			hands.AddClip(new AnimationClip(clip, 2f) { wrapMode = WrapMode.Loop }, clip);
		hands.clip = hands.GetClip("Equip Glove");
		hands.Play("Idle");
		var weapons = new Renderer[4];
		string[] gloves = { "Cannon", "Teleporter", "Materializer", "Beam" };
		for (int i = 0; i < 4; i++)
		{
			weapons[i] = Make(gloves[i], hands.transform, Vector3.zero).AddComponent<MeshRenderer>();
			weapons[i].enabled = false;
		}

		var ui = Make("Interface", camera.transform, Vector3.zero).transform;
		player.AddComponent<AudioSource>();
		var fpp = player.AddComponent<FPP>();
		fpp.HUD = Make("HUD", ui, Vector3.zero).transform;
		fpp.TECHTREE = Make("TECHTREE", ui, Vector3.zero).transform;
		fpp.BLOOD = Make("BLOOD", camera.transform, Vector3.zero).transform;
		fpp.TECHTREE.gameObject.SetActive(false);
		fpp.BLOOD.gameObject.SetActive(false);
		fpp.Weapons = weapons;
		fpp.WeaponFX = new[] { Clip("Equip Synaptic", 0.5f), Clip("Equip Pulser", 0.5f), Clip("Remove Glove", 0.5f) };
		fpp.EquipmentHUD = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUIStyle() };
		fpp.QuitWarning = Clip("Quit Warning", 1f);
		fpp.Actor = hands;

		Act(camera);
		Voice(Make("VOICE", player.transform, Vector3.zero));

		var trigger = Make("Hand Trigger", camera.transform, Vector3.zero);
		trigger.AddComponent<AudioSource>();
		var hand = trigger.AddComponent<HighLightTrigger>();
		hand.Actor = hands;
		hand.Hand = Make("Hand", trigger.transform, new Vector3(0f, 0f, 60f)).transform;
		hand.Aim = Make("Aim", trigger.transform, Vector3.zero).transform;
		hand.Fire = Make("Fire", trigger.transform, Vector3.zero).transform;
		hand.Fire.gameObject.AddComponent<LineRenderer>();
		hand.Fire.gameObject.SetActive(false);
		hand.PhotonBeam = Make("PhotonBeam", trigger.transform, Vector3.zero).transform;
		hand.PhotonBeam.gameObject.AddComponent<LineRenderer>();
		hand.PhotonBeam.gameObject.SetActive(false);
		hand.PhotonSparks = Make("PhotonSparks", trigger.transform, Vector3.zero).transform;
		hand.Spring = Make("Spring", trigger.transform, new Vector3(0f, 0f, 150f)).transform;
		hand.Spring.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		Make("Energy Field", hand.Spring, Vector3.zero).SetActive(false);
		hand.ViewFocus = Make("View Focus", null, Vector3.zero).transform;
		hand.LaserSpark = Make("Laser Spark", trigger.transform, Vector3.zero);
		hand.LaserSpark.SetActive(false);
		hand.Bullet = Make("Bullet", null, Vector3.zero);
		hand.BulletDecal = Make("Bullet Decal", null, Vector3.zero);
		hand.BulletDecal.AddComponent<LaserDecal>();
		hand.Interact = Clip("Interact", 0.5f);
		hand.Grab = Clip("Grab", 0.5f);
		hand.Float = Clip("Float", 0.5f);
		hand.Unfloat = Clip("Unfloat", 0.5f);
		hand.Shot = Clip("Shot", 0.5f);
		hand.Beam = Clip("Beam", 0.5f);
		hand.Noise = Clip("Noise", 1f);

		root.SetActive(true);
		return fpp;
	}

	/// <summary>
	/// The player's sounds: footsteps, jump, hit and death.
	/// </summary>
	public static ACT Act(GameObject owner)
	{
		var act = owner.AddComponent<ACT>();
		act.Step = Clip("Step", 0.5f);
		act.Run = Clip("Run", 0.4f);
		act.Jump = Clip("Jump", 0.6f);
		act.Hit = Clip("Hit", 0.3f);
		act.Die = Clip("Die", 1f);
		act.Death = Clip("Death", 2f);
		return act;
	}

	/// <summary>
	/// The player's voice lines, named by category and index ("AF 1").
	/// </summary>
	public static VOICE Voice(GameObject owner)
	{
		var voice = owner.AddComponent<VOICE>();
		voice.Miscellaneous = Clips("Misc", 2, 1f);
		voice.RhetoricalAffirmations = Clips("RA", 13, 1f);
		voice.RhetoricalQuestions = Clips("RQ", 1, 1f);
		voice.Affirmations = Clips("AF", 3, 1f);
		voice.Questions = Clips("QT", 1, 1f);
		return voice;
	}

	/// <summary>
	/// A roof turret: its body turns, its arms aim the laser and its cannon recoils.
	/// </summary>
	public static RoofTurretTypeA Turret(Vector3 position)
	{
		var turret = new GameObject("Roof Turret");
		turret.SetActive(false);
		turret.transform.position = position;
		turret.AddComponent<AudioSource>();
		var gun = turret.AddComponent<RoofTurretTypeA>();
		gun.BODY = Make("Body", turret.transform, Vector3.zero).transform;
		gun.ARMS = Make("Arms", gun.BODY, Vector3.zero).transform;
		gun.ARMS.gameObject.AddComponent<LineRenderer>();
		gun.CANNON = Make("Cannon", gun.ARMS, new Vector3(0f, 0f, 80f)).transform;
		gun.VFX = Make("Muzzle Flash", gun.CANNON, Vector3.zero);
		gun.VFX.SetActive(false);
		gun.Explosion = Make("Explosion", null, Vector3.zero);
		gun.Sound = new[] { Clip("Turret Alert", 1f), Clip("Turret Shot", 0.5f) };
		turret.SetActive(true);
		return gun;
	}

	/// <summary>
	/// A glove pickup: a trigger box that hands its glove to the player who touches it.
	/// </summary>
	public static Pickup Pickup(int glove, Vector3 position)
	{
		var box = Box("Glove Pickup", position, new Vector3(50f, 50f, 50f), Layers.Default);
		box.isTrigger = true;
		var pickup = box.gameObject.AddComponent<Pickup>();
		pickup.ID = glove;
		return pickup;
	}

	/// <summary>
	/// Tells a trigger that a body entered it, as the engine would when their boxes meet.
	/// </summary>
	public static bool Touch(Collider trigger, Collider body)
	{
		if (trigger == null || !Overlap(trigger.bounds, body.bounds)) return false;
		trigger.SendMessage("OnTriggerEnter", body, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	static bool Overlap(Bounds a, Bounds b)
	{
		return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
	}
}
