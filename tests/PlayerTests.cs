/*
 * Drives the assembled player through movement, running, jumping, crouching, gloves, pause, the
 * menu and HUD, quitting, damage and death, time-outs, pushing and platforms. Each test uses the
 * base class's Player set-up, key taps and timed runs. Health reads the private field through Get,
 * and Steps reads the footstep AudioSource on the ACT child. Results are judged by clip names in
 * AudioSource.Started, the GUI draw list, Time.timeScale, saved records and the loaded scene's
 * name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
	static int Health(FPP p) { return Get<int>(p, "Health"); }

	static AudioSource Steps(FPP p) { return p.GetComponentInChildren<ACT>().audio; }

	[Fact]
	public void Job01_Walk()
	{
		FPP player = Player();
		// Talk takes category, index and a queue flag; AF 0 is expected on the voice half a second
		// later.
		player.BroadcastMessage("Talk", new object[] { "AF", 0, false });
		Input.Press(KeyCode.W);
		Input.Press(KeyCode.A);
		Run(0.5f);
		Assert.Equal("AF 0", player.GetComponentInChildren<VOICE>().audio.clip.name);
		Run(0.5f);
		// After a second with W and A held, the player has moved more than 50 along +Z and more
		// than 50 along -X, with the Step clip loaded.
		Assert.True(player.transform.position.z > 50f && player.transform.position.x < -50f);
		Assert.Equal("Step", Steps(player).clip.name);
		Input.Release(KeyCode.W);
		Input.Release(KeyCode.A);
		Run(0.1f);
		Assert.False(Steps(player).isPlaying);
	}

	[Fact]
	public void Job02_Run()
	{
		FPP player = Player();
		var motor = player.GetComponent<vp_FPSController>();
		Input.Press(KeyCode.LeftShift);
		Input.Press(KeyCode.W);
		Run(0.5f);
		// Shift held for 0.5 s pushes acceleration above 0.55. Releasing it restores exactly 0.3
		// and the Step clip within Run(0.1f), which is 3 frames.
		Assert.True(motor.MotorAcceleration > .55f);
		Assert.Equal("Run", Steps(player).clip.name);
		Input.Release(KeyCode.LeftShift);
		Run(0.1f);
		Assert.Equal(.3f, motor.MotorAcceleration);
		Assert.Equal("Step", Steps(player).clip.name);
	}

	[Fact]
	public void Job03_Jump()
	{
		FPP player = Player();
		Tap(KeyCode.Space);
		Assert.True(player.transform.position.y > 10f);
		Assert.Contains("Jump", AudioSource.Started);
	}

	[Fact]
	public void Job04_Crouch()
	{
		FPP player = Player();
		var body = player.GetComponent<CharacterController>();
		var motor = player.GetComponent<vp_FPSController>();
		var view = player.GetComponentInChildren<vp_FPSCamera>();
		// Health starts at 100, so this hit leaves 90. It is expected to read 91 once the crouch
		// tap has finished.
		player.SendMessage("Hurt", 10);
		Tap(KeyCode.LeftControl);
		Assert.True(player.IsCrouched());
		// Crouching changes height from 200 to 120, view offset from 180 to 140 and acceleration
		// from 0.3 to 0.2; standing restores all three.
		Assert.Equal(120f, body.height);
		Assert.Equal(91, Health(player));
		Assert.Equal(140f, view.PositionOffset.y);
		Assert.Equal(.2f, motor.MotorAcceleration);
		Run(0.5f);
		Tap(KeyCode.LeftControl);
		Assert.False(player.IsCrouched());
		Assert.Equal(200f, body.height);
		Assert.Equal(180f, view.PositionOffset.y);
		Assert.Equal(.3f, motor.MotorAcceleration);
	}

	[Fact]
	public void CrouchCeilingLocksStandingUntilHalfASecondClear()
	{
		FPP player = Player();
		Tap(KeyCode.LeftControl);
		Run(1f);
		player.GetComponentInChildren<vp_FPSCamera>().SnapSprings();
		// The roof's underside is at y 130 (centre 140, half of 20 below), just above the 120-unit
		// crouched height, so the crouch key cannot stand the player.
		var roof = Level.Box("Roof", new Vector3(0f, 140f, 0f), new Vector3(500f, 20f, 500f), Layers.Level);
		Run(0.1f);
		Tap(KeyCode.LeftControl);
		Assert.True(player.IsCrouched());
		roof.gameObject.SetActive(false);
		// With the roof gone, 0.3 s clear is not enough for a jump to stand the player; after 0.6
		// s clear the crouch key stands them.
		Run(0.3f);
		Tap(KeyCode.Space);
		Assert.True(player.IsCrouched());
		Run(0.3f);
		Tap(KeyCode.LeftControl);
		Assert.False(player.IsCrouched());
	}

	[Fact]
	public void Job05_GlovesEquipAndSwitch()
	{
		FPP player = Player();
		Camera weapons = GameObject.Find("Camera - Weapons").camera;
		player.AddGlove(3);
		Assert.Equal(3, player.CheckGloves());
		// Three seconds after AddGlove(3), phaser 3 is equipped with weapon 3 and the weapons
		// camera on.
		Run(3f);
		Assert.Equal(3, player.Phasers());
		Assert.True(player.Weapons[3].enabled && weapons.enabled);
		// Each tap is followed by 3.1 s so one switch finishes before the next. Keys 3, 2 and 1
		// select phasers 2, 1 and 0, and X then Z select 1 and 0. Weapons[0] is on only for phaser
		// 2, and the weapons camera only for phasers above 0.
		foreach (var (key, glove) in new[] { (KeyCode.Alpha3, 2), (KeyCode.Alpha2, 1), (KeyCode.Alpha1, 0), (KeyCode.X, 1), (KeyCode.Z, 0) })
		{
			Tap(key);
			Run(3.1f);
			Assert.Equal(glove, player.Phasers());
			Assert.Equal(glove == 2, player.Weapons[0].enabled);
			Assert.False(player.Weapons[3].enabled);
			Assert.Equal(glove > 0, weapons.enabled);
			Assert.True(PlayerHUD.iHUD);
		}
		Assert.Contains("Equip Synaptic", AudioSource.Started);
		Assert.Contains("Equip Pulser", AudioSource.Started);
		Assert.Contains("Remove Glove", AudioSource.Started);
	}

	[Fact]
	public void GlovesLockedWhileSwitchingCappedAndCannonNeedsExactlyThree()
	{
		FPP player = Player();
		player.AddGlove(1);
		Tap(KeyCode.Alpha1);
		Assert.Equal(1, player.Phasers());
		Run(1f);
		// One second into the switch, a second AddGlove(1) leaves the count at 1.
		player.AddGlove(1);
		Assert.Equal(1, player.CheckGloves());
		// AddGlove(9) is capped at 4 gloves, and with four gloves key 4 does not change the
		// phaser.
		player.AddGlove(9);
		Assert.Equal(4, player.CheckGloves());
		Tap(KeyCode.Alpha4);
		Assert.Equal(1, player.Phasers());
	}

	[Fact]
	public void Job06_Pause()
	{
		FPP player = Player();
		Tap(KeyCode.F5);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Globals.Paused);
		Assert.False(player.Active);
		Tap(KeyCode.F5);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Globals.Paused);
		Assert.True(player.Active);
	}

	[Fact]
	public void PauseRestoresFormerTimeScaleAndIgnoresForeignStop()
	{
		FPP player = Player();
		Time.timeScale = .5f;
		// DoPause toggles: from timeScale 0.5 it pauses to 0, and the second call restores 0.5
		// rather than 1.
		player.DoPause(true);
		Assert.Equal(0f, Time.timeScale);
		player.DoPause(true);
		Assert.Equal(.5f, Time.timeScale);
		// When timeScale is already 0 before DoPause, the player stays active and Globals.Paused
		// stays false.
		Time.timeScale = 0f;
		player.DoPause(true);
		Assert.True(player.Active);
		Assert.False(Globals.Paused);
	}

	[Fact]
	public void Job07_MenuAndHud()
	{
		FPP player = Player();
		Assert.False(player.HUD.gameObject.activeSelf);
		// Right mouse shows the HUD: with no gloves there is one enabled box and a texture is
		// drawn.
		Tap(KeyCode.Mouse1);
		Assert.True(player.HUD.gameObject.activeSelf);
		Assert.Single(GUI.drawn, d => d.kind == "Box" && d.enabled);
		Assert.Contains(GUI.drawn, d => d.kind == "DrawTexture");
		player.TECHTREE.gameObject.SetActive(true);
		player.AddGlove(2);
		Run(0.1f);
		// With the tech tree on and two gloves, three boxes are drawn, the enabled one at 198 left
		// of the screen's right edge, and no texture.
		var boxes = GUI.drawn.Where(d => d.kind == "Box").ToList();
		Assert.Equal(3, boxes.Count);
		Assert.Equal(Screen.width - 198, boxes.Single(b => b.enabled).rect.x);
		Assert.DoesNotContain(GUI.drawn, d => d.kind == "DrawTexture");
		Tap(KeyCode.Mouse1);
		Assert.False(player.HUD.gameObject.activeSelf);
	}

	[Fact]
	public void MenuAlwaysShowsOnIntro()
	{
		Player();
		Application.LoadLevel("Intro");
		// On Intro the HUD is active on arrival, and a right-click leaves it active.
		FPP player = Player();
		Assert.True(player.HUD.gameObject.activeSelf);
		Tap(KeyCode.Mouse1);
		Assert.True(player.HUD.gameObject.activeSelf);
	}

	[Fact]
	public void Job08_QuitPrompt()
	{
		FPP player = Player();
		player.AddGlove(1);
		Tap(KeyCode.Mouse1);
		Input.Press(KeyCode.Tab);
		// Holding Tab for 0.5 s with the menu open shows both quit buttons and plays Quit Warning
		// once; releasing it hides them and clears the player's clip.
		Run(0.5f);
		Assert.Contains(GUI.drawn, d => d.text == "Let Me Out!");
		Assert.Contains(GUI.drawn, d => d.text == "Nevermind!");
		Assert.Single(AudioSource.Started, "Quit Warning");
		Input.Release(KeyCode.Tab);
		Run(0.1f);
		Assert.DoesNotContain(GUI.drawn, d => d.text == "Nevermind!");
		Assert.Null(player.audio.clip);
		Input.Press(KeyCode.Escape);
		Run(0.1f);
		// The click is 100 left of centre and 30 above the bottom. It loads Main Menu with no
		// second warning and saves a Lab record of score 0 and one glove.
		GUI.Click(Screen.width / 2 - 100, Screen.height - 30);
		Host.Step(Frame);
		Assert.Single(AudioSource.Started, "Quit Warning");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.StartsWith("Lab|0|1|", (string)DATA.MemoryCard[0]);
	}

	[Fact]
	public void Job09_HurtAndDeath()
	{
		FPP player = Player();
		player.SendMessage("Hurt", 30);
		Run(0.3f);
		Assert.True(player.BLOOD.gameObject.activeSelf);
		Assert.Equal(70, Health(player));
		Assert.Contains("Hit", AudioSource.Started);
		// Hurt 70 on top of the earlier 30 is lethal. The player goes inactive, the HUD's parent
		// is off, controller height drops to 5 and Death plays.
		player.SendMessage("Hurt", 70);
		Assert.False(player.Active);
		Assert.False(player.HUD.parent.gameObject.activeSelf);
		Assert.True(player.BLOOD.gameObject.activeInHierarchy);
		Assert.Equal(5f, player.GetComponent<CharacterController>().height);
		Assert.Contains("Death", AudioSource.Started);
		Run(6.1f);
		// At 6.1 s a draw with alpha near 0.2 is present. After 24 s more Main Menu loads with a
		// Lab record of score 0 and no gloves.
		Assert.Contains(GUI.drawn, d => d.color.a > .15f && d.color.a < .25f);
		Run(24f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.StartsWith("Lab|0|0|", (string)DATA.MemoryCard[0]);
	}

	[Fact]
	public void PenaliseAndRayHurtInRangeAndOneHealthLives()
	{
		FPP player = Player();
		player.SendMessage("Penalise");
		// Penalise costs 5 to 9 health, and a ray entry costs 35 to 64.
		Assert.InRange(Health(player), 91, 95);
		int before = Health(player);
		player.SendMessage("OnRayEnter");
		Assert.InRange(before - Health(player), 35, 64);
		// A hit that leaves exactly 1 health does not kill.
		player.SendMessage("Hurt", Health(player) - 1);
		Assert.True(player.Active);
		Assert.DoesNotContain("Death", AudioSource.Started);
	}

	[Fact]
	public void Job10_TimeOut()
	{
		FPP player = Player();
		var timer = new GameObject("Timer");
		timer.SetActive(false);
		// The timer's Seconds is set while inactive. The player is still active at 0.5 s, has died
		// by 2.5 s, and Death is recorded once.
		timer.AddComponent<TimerHUD>().Seconds = 1f;
		timer.SetActive(true);
		Run(0.5f);
		Assert.True(player.Active);
		Run(2f);
		Assert.False(player.Active);
		Assert.Single(AudioSource.Started, "Death");
		Application.LoadLevel("Eternity");
		// A player made after loading Eternity is active.
		Assert.True(Player().Active);
	}

	static Vector3 Push(FPP player, float mass, int layer, bool kinematic, float down)
	{
		// The crate sits at x 100 with an upward velocity. The player's controller hit moves along
		// +X with the given downward part, and the crate's velocity after the hit is returned.
		var box = Level.Box("Crate", new Vector3(100f, 25f, 0f), new Vector3(50f, 50f, 50f), layer);
		var body = box.gameObject.AddComponent<Rigidbody>();
		body.mass = mass;
		body.isKinematic = kinematic;
		body.velocity = Vector3.up;
		player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = box, moveDirection = new Vector3(1f, down, 0f) });
		return body.velocity;
	}

	[Fact]
	public void Job11_Push()
	{
		// A 40-mass Objects crate hit with a -0.2 downward part gets (110, 0, 0), replacing its
		// upward velocity.
		Assert.Equal(new Vector3(110f, 0f, 0f), Push(Player(), 40f, Layers.Objects, false, -0.2f));
	}

	[Fact]
	public void PushSkipsKinematicHeavyFallingAndOtherLayers()
	{
		FPP player = Player();
		// Kinematic, Level-layer and Default-layer hits with a -1 downward part leave the velocity
		// unchanged. A 150-mass Debris crate ends at zero.
		Assert.Equal(Vector3.up, Push(player, 40f, Layers.Objects, true, 0f));
		Assert.Equal(Vector3.up, Push(player, 40f, Layers.Level, false, 0f));
		Assert.Equal(Vector3.up, Push(player, 40f, Layers.Default, false, -1f));
		Assert.Equal(Vector3.zero, Push(player, 150f, Layers.Debris, false, 0f));
	}

	[Fact]
	public void Job12_Platforms()
	{
		FPP player = Player();
		var platform = Level.Box("Platform", Vector3.zero, new Vector3(300f, 20f, 300f), Layers.Level);
		platform.isTrigger = true;
		platform.gameObject.AddComponent<MovingPlatform>();
		// A stay parents the player to the platform and sets OverPlatform; exit returns the player
		// under _PLAYER and clears the flag.
		platform.SendMessage("OnTriggerStay", player.collider);
		Assert.Same(platform.transform, player.transform.parent);
		Assert.True(Get<bool>(player, "OverPlatform"));
		platform.SendMessage("OnTriggerExit", player.collider);
		Assert.Equal("_PLAYER", player.transform.parent.name);
		Assert.False(Get<bool>(player, "OverPlatform"));
	}
}
