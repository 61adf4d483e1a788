/*
 * Exercises level scripts one behaviour at a time on the fresh scene the Scene base builds:
 * pickups, the teleportal, the transmuter, terminals, dissolves and fades, buttons, small helper
 * components, rays, mesh merging, the difficulty HUD and ceiling sensing. The private builders at
 * the top create each object inactive, fill in its fields and only then activate it, so each
 * component starts with its set-up complete. Tests advance time through Host.Step and Run and call
 * trigger and game callbacks by name with SendMessage. They then assert on transforms, active
 * flags, renderer materials and the clip names collected in AudioSource.Started.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
	/// <summary>
	/// Returns a new object that is already inactive, so components added to it stay inactive until
	/// the caller has filled in their fields and calls SetActive(true).
	/// </summary>
	static GameObject Off(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static Teleportal Portal()
	{
		var go = Off("Teleportal");
		var portal = go.AddComponent<Teleportal>();
		// The exit is at (500, 300, 0); the portal tests expect the player to arrive at (500, 200,
		// 0), 100 units below it.
		portal.Exit = Level.Make("Exit", null, new Vector3(500f, 300f, 0f)).transform;
		// The clip's name, Portal, is what Job28 looks for in AudioSource.Started.
		go.audio.clip = Level.Clip("Portal", 2f);
		go.SetActive(true);
		return portal;
	}

	static Transmuter Machine()
	{
		var go = Off("Transmuter");
		go.AddComponent<AudioSource>().clip = Level.Clip("Machine", 1f);
		var t = go.AddComponent<Transmuter>();
		t.Slots = new Transform[3];
		t.Effects = new Transform[3];
		// Builds three slots, each with an effect that starts hidden; Job29 expects the third
		// effect to be showing once three cubes are seated.
		for (int i = 0; i < 3; i++)
		{
			t.Slots[i] = Level.Make("Slot", go.transform, Vector3.zero).transform;
			t.Effects[i] = Level.Make("Effect", go.transform, Vector3.zero).transform;
			t.Effects[i].gameObject.SetActive(false);
		}
		// The Mega-Cube is a hidden child, while Output is a separate root object; both get
		// renderers so Job29 can compare their materials.
		t.MegaCube = Level.Make("Mega-Cube", go.transform, Vector3.zero);
		t.MegaCube.AddComponent<MeshRenderer>();
		t.MegaCube.SetActive(false);
		t.Output = Level.Make("Output", null, Vector3.zero);
		t.Output.AddComponent<MeshRenderer>();
		t.CubeCreation = Level.Clip("Cube Creation", 1f);
		go.SetActive(true);
		return t;
	}

	static Collider Cube()
	{
		// A 20-unit box on the Objects layer, tagged Active and given a rigidbody. The transmuter
		// test clears the tag to get a cube it refuses.
		var cube = Level.Box("Cube", Vector3.zero, Vector3.one * 20f, Layers.Objects);
		cube.tag = Tags.Active;
		cube.gameObject.AddComponent<Rigidbody>();
		return cube;
	}

	static Materialization Materializer()
	{
		var go = Off("Materialize");
		go.AddComponent<MeshRenderer>();
		var m = go.AddComponent<Materialization>();
		m.Audio = Level.Clip("Materialize", 1f);
		go.SetActive(true);
		return m;
	}

	/// <summary>
	/// Checks only the current state of animator layer 0.
	/// </summary>
	static bool IsState(Animator animator, string name)
	{
		return animator.GetCurrentAnimatorStateInfo(0).IsName(name);
	}

	[Fact]
	public void Job27_PickupGivesGloveAndHidesOwned()
	{
		// Player() has already run half a second of frames, and the extra step gives the new
		// pickup its first frame.
		FPP player = Player();
		Pickup pickup = Level.Pickup(2, Vector3.zero);
		Host.Step(Frame);
		// A cube entering the trigger must not collect the pickup, which still exists on the next
		// frame.
		pickup.SendMessage("OnTriggerEnter", Cube());
		Host.Step(Frame);
		Assert.True(pickup != null);
		// Only contact with the player's collider collects it: after one more frame the player has
		// two gloves and the pickup has been destroyed.
		Assert.True(Level.Touch(pickup.collider, player.collider));
		Host.Step(Frame);
		Assert.Equal(2, player.CheckGloves());
		Assert.True(pickup == null);
		// A pickup worth 1 when the player already holds 2 is expected to deactivate itself on its
		// first frame.
		Pickup owned = Level.Pickup(1, Vector3.zero);
		Host.Step(Frame);
		Assert.False(owned.gameObject.activeSelf);
	}

	[Fact]
	public void Job28_TeleportalMovesPlayerAfterClip()
	{
		FPP player = Player();
		Teleportal portal = Portal();
		portal.SendMessage("OnTriggerStay", player.collider);
		// Run(0.9f) takes 27 steps of 1/30 s; the player is expected to be held inactive with the
		// Portal clip started.
		Run(0.9f);
		portal.SendMessage("OnTriggerStay", player.collider);
		Assert.False(player.Active);
		Assert.Contains("Portal", AudioSource.Started);
		// Run(0.2f) adds 6 steps, making 1.1 s in all, after which a further stay finds the player
		// active again at the exit.
		Run(0.2f);
		portal.SendMessage("OnTriggerStay", player.collider);
		Assert.True(player.Active);
		Assert.Equal(new Vector3(500f, 200f, 0f), player.transform.position);
	}

	[Fact]
	public void Teleportal_LeavingEarlyMovesPlayerAndIgnoresOthers()
	{
		FPP player = Player();
		Teleportal portal = Portal();
		// A cube staying in the trigger must not start the portal sound.
		portal.SendMessage("OnTriggerStay", Cube());
		Assert.False(portal.audio.isPlaying);
		portal.SendMessage("OnTriggerStay", player.collider);
		// Leaving the trigger straight after entering still completes the move and reactivates the
		// player.
		portal.SendMessage("OnTriggerExit", player.collider);
		Assert.True(player.Active);
		Assert.Equal(new Vector3(500f, 200f, 0f), player.transform.position);
	}

	[Fact]
	public void Job29_TransmuterMakesMegaCube()
	{
		Player();
		Transmuter t = Machine();
		var cubes = new[] { Cube(), Cube(), Cube() };
		// Cubes sent in order are expected to become children of the matching slots, 0, 1 and 2.
		foreach (Collider cube in cubes) t.SendMessage("OnTriggerStay", cube);
		for (int i = 0; i < 3; i++) Assert.Same(t.Slots[i], cubes[i].transform.parent);
		// Three seated cubes show the Mega-Cube and the last effect, start both clips and give
		// Output the same material instance as the Mega-Cube.
		Assert.True(t.MegaCube.activeSelf && t.Effects[2].gameObject.activeSelf);
		Assert.Contains("Machine", AudioSource.Started);
		Assert.Contains("Cube Creation", AudioSource.Started);
		Assert.Same(t.MegaCube.renderer.material, t.Output.renderer.material);
		Run(2.3f);
		// Sends PlayerTalk at most 60 times and stops as soon as RA 12 has been recorded, so the
		// test passes if any of those calls plays it.
		for (int i = 0; i < 60 && !AudioSource.Started.Contains("RA 12"); i++) t.SendMessage("PlayerTalk");
		Assert.Contains("RA 12", AudioSource.Started);
	}

	[Fact]
	public void Transmuter_RefusesHeldPulsedAndSeatedCubes()
	{
		Player();
		Transmuter t = Machine();
		Collider held = Cube(), pulsed = Cube(), plain = Cube();
		// Three cubes the machine must refuse: one under another parent, one with a Pulse Field
		// child and one without the Active tag. No slot gets a child and no sound starts.
		held.transform.parent = Level.Make("Hand", null, Vector3.zero).transform;
		Level.Make("Pulse Field", pulsed.transform, Vector3.zero);
		plain.tag = Tags.Untagged;
		foreach (Collider cube in new[] { held, pulsed, plain }) t.SendMessage("OnTriggerStay", cube);
		Assert.Equal(0, t.Slots[0].childCount);
		Assert.False(t.audio.isPlaying);
		Collider ok = Cube();
		// The same cube sent twice is seated once, so slot 1 stays empty.
		t.SendMessage("OnTriggerStay", ok);
		t.SendMessage("OnTriggerStay", ok);
		Assert.Equal(0, t.Slots[1].childCount);
		// The seated cube turns kinematic; after Run(0.6f), which is 18 frames, it is expected to
		// be dynamic again.
		Assert.True(ok.rigidbody.isKinematic);
		Run(0.6f);
		Assert.False(ok.rigidbody.isKinematic);
	}

	[Fact]
	public void Job30_TerminalSpeaksThenMessagesCores()
	{
		// All fields are set while the terminal is inactive. The network source is then already
		// playing when the first Activate arrives, and the terminal's own audio is expected not to
		// start.
		var go = Off("Terminal");
		var term = go.AddComponent<Terminal>();
		term.Acting = Level.Clips("Line", 2, 1f);
		var net = new GameObject("Net").AddComponent<AudioSource>();
		var ui = new GameObject("UI").AddComponent<AudioSource>();
		term.Network = new[] { net.gameObject };
		term.Interface = new[] { ui.gameObject };
		Materialization core = Materializer();
		term.Cores = new[] { core.gameObject };
		term.Message = "Dissolve";
		term.DisableCoreOnMessage = true;
		go.SetActive(true);
		net.clip = Level.Clip("Net", 1f);
		net.Play();
		term.SendMessage("Activate");
		Assert.False(go.audio.isPlaying);
		Run(1.1f);
		// Three more activations 1.1 s apart add only the two acting lines after Net, so the last
		// call plays nothing new. Afterwards the interface source is disabled, and the core has Do
		// set and has been deactivated.
		for (int i = 0; i < 3; i++)
		{
			term.SendMessage("Activate");
			Run(1.1f);
		}
		Assert.Equal(new[] { "Net", "Line 0", "Line 1" }, AudioSource.Started.ToArray());
		Assert.False(ui.enabled);
		Assert.True(core.Do);
		Assert.False(core.gameObject.activeSelf);
	}

	[Fact]
	public void Job31_MaterializationDissolvesOnActivate()
	{
		Materialization m = Materializer();
		// After a second idle, Activate starts the dissolve. Two seconds later _DissolvePower is
		// expected between 0.2 and 0.5, and two seconds after that the object is destroyed, having
		// played its clip once.
		Run(1f);
		PLAYER.Activate();
		Run(2f);
		Assert.InRange(m.renderer.material.GetFloat("_DissolvePower"), 0.2f, 0.5f);
		Run(2f);
		Assert.True(m == null);
		Assert.Equal(new[] { "Materialize" }, AudioSource.Started.ToArray());
	}

	[Fact]
	public void Job32_FadeDomeFadesAfterMaterialize()
	{
		var go = Off("Dome");
		var dome = go.AddComponent<MeshRenderer>();
		var fade = go.AddComponent<FadeDome>();
		fade.Materialize = new GameObject("Materialize");
		go.SetActive(true);
		Run(1f);
		// Destroying the Materialize object is the dome's cue. Alpha is still 1 after 9.5 s, is
		// below 0.05 after 8 s more, and by then the component has disabled itself.
		Object.Destroy(fade.Materialize);
		Run(9.5f);
		Assert.Equal(1f, dome.material.GetColor("_Color").a);
		Run(8f);
		Assert.True(dome.material.GetColor("_Color").a < 0.05f);
		Assert.False(fade.enabled);
	}

	[Fact]
	public void Job33_ButtonPushCrossFades()
	{
		var go = new GameObject("Button");
		var animator = go.AddComponent<Animator>();
		go.AddComponent<Button>();
		// One frame lets the button start before Push; the Push state is expected straight after
		// the message, with no frame stepped.
		Host.Step(Frame);
		go.SendMessage("Push");
		Assert.True(IsState(animator, "Push"));
	}

	[Fact]
	public void Job34_DestroyThisKillsAndMessages()
	{
		var door = new GameObject("Door");
		var animator = door.AddComponent<Animator>();
		door.AddComponent<Button>();
		var kill = new GameObject("Crate").AddComponent<DestroyThis>();
		kill.SendMessageOnDestroy = true;
		kill.Messenger = door;
		kill.Message = "Push";
		Host.Step(Frame);
		// Kill is expected to destroy the crate by the next frame and send Push to the door, whose
		// button moves its animator to the Push state.
		kill.Kill();
		Host.Step(Frame);
		Assert.True(kill == null);
		Assert.True(IsState(animator, "Push"));
	}

	[Fact]
	public void Job35_UnparentDetachesThenDiesAfterLifetime()
	{
		var gun = new GameObject("Gun").transform;
		var shell = Level.Make("Shell", gun, Vector3.zero);
		shell.SetActive(false);
		// The lifetime is set while the shell is inactive; the spark keeps its default.
		shell.AddComponent<Unparent>().Lifetime = 1f;
		var spark = Level.Make("Spark", gun, Vector3.zero);
		spark.AddComponent<Unparent>();
		shell.SetActive(true);
		Host.Step(Frame);
		// After one frame the shell is still under the gun, and within 0.1 s it is detached.
		Assert.Same(gun, shell.transform.parent);
		Run(0.1f);
		Assert.True(shell.transform.parent == null);
		// A further second destroys the shell, whose lifetime is 1. The spark is detached but
		// still alive.
		Run(1f);
		Assert.True(shell == null);
		Assert.True(spark != null && spark.transform.parent == null);
	}

	[Fact]
	public void Job36_LaserDecalLeavesEnemiesAndDebris()
	{
		var decals = new LaserDecal[3];
		int[] layers = { Layers.Enemy, Layers.Debris, Layers.Level };
		for (int i = 0; i < 3; i++)
			decals[i] = Level.Make("Decal", new GameObject("Surface") { layer = layers[i] }.transform, Vector3.zero).AddComponent<LaserDecal>();
		Run(2 * Frame);
		// Within two frames the decals on Enemy and Debris surfaces are destroyed and the one on
		// Level remains.
		Assert.True(decals[0] == null && decals[1] == null && decals[2] != null);
	}

	[Fact]
	public void Job37_DisableOnAwake()
	{
		// The component is already disabled when AddComponent returns on an active object.
		Assert.False(new GameObject("Prop").AddComponent<DisableOnAwake>().enabled);
	}

	[Fact]
	public void Job38_LookAtObjectTurnsMainCamera()
	{
		var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		// The target is at x 100 from the origin, so after one frame the main camera's forward
		// should be +X, to within 0.01.
		new GameObject("Look").AddComponent<LookAtObject>().lookAtObject = Level.Make("Target", null, new Vector3(100f, 0f, 0f));
		Host.Step(Frame);
		Assert.True(Vector3.Distance(Vector3.right, camera.transform.forward) < 0.01f);
	}

	[Fact]
	public void Job39_MoveVacuumFollowsAxes()
	{
		var vacuum = new GameObject("Vacuum").AddComponent<MoveVacuum>();
		vacuum.movementSpeed = 30f;
		Input.SetAxis("Horizontal", 1f);
		Input.SetAxis("Vertical", -0.5f);
		Run(1f);
		// Axes 1 and -0.5 at speed 30 for one second give (30, 0, -15): horizontal drives X and
		// vertical drives Z.
		Assert.True(Vector3.Distance(new Vector3(30f, 0f, -15f), vacuum.transform.position) < 0.1f);
	}

	[Fact]
	public void Job40_ShootSpawnsPushesAndExpiresBullet()
	{
		var bullet = new GameObject("Bullet");
		bullet.AddComponent<Rigidbody>();
		Level.Make("Shell", bullet.transform, Vector3.zero).AddComponent<Rigidbody>();
		var gun = new GameObject("Gun").AddComponent<Shoot>();
		// A 90-degree yaw turns the gun's forward to +X. Both the clone and its child rigidbody
		// are expected to move along that direction.
		gun.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		gun.bullet = bullet;
		gun.bulletLife = 1f;
		Tap(KeyCode.Space);
		GameObject shot = GameObject.Find("Bullet(Clone)");
		Assert.Equal(2, shot.GetComponentsInChildren<Rigidbody>().Length);
		Assert.All(shot.GetComponentsInChildren<Rigidbody>(), r => Assert.True(Vector3.Dot(r.velocity.normalized, gun.transform.forward) > .99f));
		// bulletLife of 1 s means the clone is gone after a second.
		Run(1f);
		Assert.True(shot == null);
		// A tap made while timeScale is 0 still results in a clone one frame after timeScale
		// returns to 1.
		Time.timeScale = 0f;
		Tap(KeyCode.Space);
		Time.timeScale = 1f;
		Host.Step(Frame);
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
	}

	[Fact]
	public void Job41_WorldGravitySetAtStart()
	{
		new GameObject("World").AddComponent<WorldGravity>().worldGravity = new Vector3(0f, -20f, 5f);
		Host.Step(Frame);
		// Gravity is expected to equal the component's vector after its first frame.
		Assert.Equal(new Vector3(0f, -20f, 5f), Physics.gravity);
	}

	[Fact]
	public void Job42_ShowHelpInfoDrawsLines()
	{
		new GameObject("Help").AddComponent<ShowHelpInfo>().helpInfo = new[] { "W: walk", "F: grab", "Mouse1: menu" };
		Host.Step(Frame);
		// Lines are drawn 20 units apart, starting at y 5: 5, 25, 45, in array order.
		Assert.Equal(new[] { 5f, 25f, 45f }, GUI.drawn.ConvertAll(d => d.rect.y).ToArray());
		Assert.Equal("F: grab", GUI.drawn[1].text);
	}

	[Fact]
	public void Job43_ViewFocusGizmoDrawsEye()
	{
		Level.Make("View Focus", null, new Vector3(1f, 2f, 3f)).AddComponent<ViewFocusGizmo>();
		Host.Step(Frame);
		Gizmos.Drawn icon = Gizmos.drawn.Find(d => d.kind == "Icon");
		Assert.Equal("Eye.png", icon.icon);
		// The gizmo pass draws an Eye.png icon at the object's own position.
		Assert.Equal(new Vector3(1f, 2f, 3f), icon.from);
	}

	[Fact]
	public void Job44_LaserLineFollowsAndLoopsLights()
	{
		var go = new GameObject("Laser");
		var laser = go.AddComponent<LineRenderPosition>();
		laser.LineRender = go.AddComponent<LineRenderer>();
		laser.TimeLine = go.AddComponent<AnimatorData>();
		laser.TimeLine.AddTake("Moving Lights", 1f);
		go.transform.position = new Vector3(0f, 50f, 0f);
		Host.Step(Frame);
		// After one frame the line's second point matches the object's position, and the Moving
		// Lights take is playing.
		Assert.Equal(go.transform.position, laser.LineRender.GetPosition(1));
		Assert.True(laser.TimeLine.isPlaying);
		Assert.Equal("Moving Lights", laser.TimeLine.playingTake);
	}

	[Fact]
	public void Job45_RaysHitDrawAndLog()
	{
		var ray = new GameObject("Emitter").AddComponent<RayEmitter>();
		ray.range = 100f;
		ray.gameObject.AddComponent<RayDraw>().Offset = 1f;
		// The emitter sits at the origin facing +Z with range 100. The 10-unit box is centred at z
		// 50, so its near face is at z 45.
		var mirror = Level.Box("Mirror", new Vector3(0f, 0f, 50f), new Vector3(10f, 10f, 10f), Layers.Default).gameObject;
		mirror.AddComponent<RayListener>();
		mirror.AddComponent<RayLog>();
		Host.Step(Frame);
		var line = ray.GetComponent<LineRenderer>();
		Assert.True(line.enabled);
		// The line runs from z -1 to z 46: each end is moved out by the RayDraw Offset of 1,
		// behind the origin and past the hit at 45.
		Assert.Equal(new Vector3(0f, 0f, -1f), line.GetPosition(0));
		Assert.Equal(new Vector3(0f, 0f, 46f), line.GetPosition(1));
		Assert.Equal(1f, line.startColor.a, 3);
		Assert.Equal(0.55f, line.endColor.a, 3);
		// Disabling the emitter turns its line off at once.
		ray.enabled = false;
		Assert.False(line.enabled);
		Host.Step(Frame);
		// The listener logs Stay, Enter and Exit in that order, each naming the emitter; Replace
		// drops carriage returns so either line ending compares equal.
		Assert.Equal("Stay - Emitter\nEnter - Emitter\nExit - Emitter\n", Log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void Job46_MeshMergerSkinsChildMeshes()
	{
		var go = Off("Merged");
		// An empty meshFilters array is set while the root is inactive; the two triangles are
		// parented under it before activation.
		go.AddComponent<MeshMerger>().meshFilters = new MeshFilter[0];
		GameObject a = ProceduralUtilities.CreateTriangle(), b = ProceduralUtilities.CreateTriangle();
		a.transform.parent = go.transform;
		b.transform.parent = go.transform;
		go.SetActive(true);
		Host.Step(Frame);
		var skin = go.GetComponent<SkinnedMeshRenderer>();
		// Six indices, one bone per child in parenting order, and vertex 3 (the second triangle's
		// first vertex) weighted to bone 1. Both child renderers end up disabled.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, skin.sharedMesh.triangles);
		Assert.Equal(new[] { a.transform, b.transform }, skin.bones);
		Assert.Equal(1, skin.sharedMesh.boneWeights[3].boneIndex0);
		Assert.False(a.renderer.enabled || b.renderer.enabled);
		// A merger on an object with its own mesh and an assigned material is expected to use that
		// exact material instance.
		GameObject own = ProceduralUtilities.CreateTriangle();
		var material = new Material();
		var merger = own.AddComponent<MeshMerger>();
		merger.meshFilters = new MeshFilter[0];
		merger.material = material;
		Host.Step(Frame);
		Assert.Same(material, own.GetComponent<SkinnedMeshRenderer>().material);
	}

	[Fact]
	public void Job47_CreateTriangleWithNormals()
	{
		GameObject triangle = ProceduralUtilities.CreateTriangle();
		Mesh mesh = triangle.GetComponent<MeshFilter>().sharedMesh;
		Assert.NotNull(triangle.GetComponent<MeshRenderer>());
		Assert.Equal(new[] { 0, 1, 2 }, mesh.triangles);
		Assert.Equal(3, mesh.normals.Length);
		// Each of the three normals equals (1, 1, 1) normalised, to within 1e-4.
		Assert.All(mesh.normals, n => Assert.True(Vector3.Distance(new Vector3(1f, 1f, 1f).normalized, n) < 1e-4f));
	}

	[Fact]
	public void Job48_DifficultyHUDNamesDifficulty()
	{
		LevelManager.Difficulty = 3;
		var go = Off("Difficulty");
		var hud = go.AddComponent<DifficultyHUD>();
		hud.HUD = new[] { go.GetComponent<TextMesh>(), new GameObject("Shadow").AddComponent<TextMesh>() };
		hud.Difficulty = new[] { "Easy", "Normal", "Hard", "Expert", "Insane", "Impossible" };
		go.SetActive(true);
		// Difficulty 3 selects index 3, Expert, which appears in both text meshes as soon as the
		// object activates, with no frame stepped.
		Assert.Equal("Expert", hud.HUD[0].text);
		Assert.Equal("Expert", hud.HUD[1].text);
	}

	[Fact]
	public void Job49_BodyHasCeilingWhileUnderRoof()
	{
		var body = new GameObject("Body").AddComponent<BODY>();
		Collider roof = Level.Box("Roof", Vector3.zero, Vector3.one, Layers.Level);
		// A Level-layer trigger that stays for 0.5 s counts as a ceiling; exit clears it at once.
		body.SendMessage("OnTriggerStay", roof);
		Run(0.5f);
		Assert.True(body.HasCeiling());
		body.SendMessage("OnTriggerExit", roof);
		Assert.False(body.HasCeiling());
		body.SendMessage("OnTriggerStay", roof);
		body.SendMessage("OnTriggerStay", Cube());
		// Straight after a new roof stay and a cube stay, with no time passed, no ceiling is
		// reported.
		Assert.False(body.HasCeiling());
	}
}
