/*
 * Tests for the player's hand, the HighLightTrigger under the camera. They cover what it
 * highlights when looked at, grabbing and dropping with F, using panels with Mouse0, and the three
 * gloves given through the AddGlove message for levitation, pulse shots and the photon beam. Thing
 * puts a box straight ahead at camera height and attaches a HandProbe, whose list records the
 * colour, fracture and slice messages the hand sends so tests can assert on them. Tests step time
 * with Run, press keys with Tap or Input.Press, and check animations, sound names and transforms.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Records the hand's messages that nothing in the game receives.
/// </summary>
public class HandProbe : MonoBehaviour
{
	/// <summary>
	/// Holds, in arrival order, each colour sent, the text "Fracture" for each fracture, and the
	/// first plane of each slice.
	/// </summary>
	public List<object> Got = new List<object>();
	void On(Color c) { Got.Add(c); }
	void Fracture(Vector3 at) { Got.Add("Fracture"); }
	void Slice(Plane[] cut) { Got.Add(cut[0]); }
}

public class HandTests : Scene
{
	FPP player;
	HighLightTrigger hand;

	public HandTests()
	{
		player = Player();
		hand = player.GetComponentInChildren<HighLightTrigger>();
	}

	/// <summary>
	/// A box of the given size straight ahead of the camera, with a body, a renderer and a HighLight.
	/// </summary>
	static HandProbe Thing(float z, float size, int layer, string tag, float mass = 10f)
	{
		// The box starts at unit size and is scaled to size, so a box of 100 at z 250 has its near
		// face at z 200.
		var box = Level.Box("Thing", new Vector3(0f, 180f, z), Vector3.one, layer);
		box.transform.localScale = Vector3.one * size;
		box.tag = tag;
		box.gameObject.AddComponent<Rigidbody>().mass = mass;
		box.gameObject.AddComponent<MeshRenderer>();
		box.gameObject.AddComponent<HighLight>().HandOffset = 5f;
		return box.gameObject.AddComponent<HandProbe>();
	}

	static Terminal Panel(string tag)
	{
		// The panel stands on the Interactive layer with its near face at z 100.
		var terminal = Thing(150f, 100f, Layers.Interactive, tag).gameObject.AddComponent<Terminal>();
		terminal.Acting = Level.Clips("Line", 2, 1f);
		// One empty array is shared by all three fields.
		terminal.Network = terminal.Interface = terminal.Cores = new GameObject[0];
		return terminal;
	}

	void Glove(int n)
	{
		player.SendMessage("AddGlove", n);
		// Three seconds are run after the glove is given before the test goes on.
		Run(3f);
	}

	[Fact]
	public void Job16_LookHighlightsAndEasesViewFocus()
	{
		HandProbe box = Thing(250f, 100f, Layers.Objects, Tags.Active);
		Run(0.5f);
		// An Active box on the Objects layer must be highlighted blue.
		Assert.Contains(Color.blue, box.Got);
		// (0, 180, 200) is the centre of the box's near face. The focus must have moved closer to
		// it after a further half second but still be more than 1 away.
		float gap = Vector3.Distance(hand.ViewFocus.position, new Vector3(0f, 180f, 200f));
		Run(0.5f);
		float now = Vector3.Distance(hand.ViewFocus.position, new Vector3(0f, 180f, 200f));
		Assert.InRange(now, 1f, gap - 1f);
		Run(1f);
		box.Got.Clear();
		Run(1f);
		// Once the focus has settled, one second of steps must bring exactly 60 colour messages.
		Assert.Equal(60, box.Got.Count);
	}

	[Fact]
	public void Look_ColourFollowsTagAndLayer()
	{
		HandProbe box = Thing(150f, 100f, Layers.Objects, Tags.Untagged);
		Run(0.3f);
		// Distinct collapses the repeated messages, so exactly one colour must have been sent:
		// grey for an untagged box on the Objects layer.
		Assert.Equal(new object[] { Color.gray }, box.Got.Distinct());
		box.Got.Clear();
		box.gameObject.layer = Layers.Interactive;
		box.tag = Tags.Active;
		Run(0.3f);
		Assert.Equal(new object[] { Color.green }, box.Got.Distinct());
		box.tag = Tags.Untagged;
		box.Got.Clear();
		Run(0.3f);
		// An untagged box on the Interactive layer gets no highlight at all.
		Assert.Empty(box.Got);
		Glove(Guns.Synaptic);
		box.gameObject.layer = Layers.Synaptic;
		box.tag = Tags.Active;
		Run(0.3f);
		// A Synaptic-layer box is shown in cyan once the Synaptic glove is worn.
		Assert.Equal(new object[] { Color.cyan }, box.Got.Distinct());
	}

	[Fact]
	public void Job17_GrabAndDrop()
	{
		HandProbe box = Thing(150f, 40f, Layers.Objects, Tags.Active);
		// The box's own collider is removed, so looking at it hits the Shell child, and the grab
		// must still take the parent box.
		Object.Destroy(box.collider);
		Level.Box("Shell", box.transform.position, Vector3.one * 40f, Layers.Objects).transform.parent = box.transform;
		Run(0.2f);
		Tap(KeyCode.F);
		Run(0.3f);
		Assert.Equal(hand.Hand, box.transform.parent);
		// The held box sits 25 above the hand's origin.
		Assert.Equal(25f, box.transform.localPosition.y, 3);
		Assert.Equal(Layers.Player, box.gameObject.layer);
		Assert.False(box.renderer.castShadows);
		Assert.True(player.Actor.IsPlaying("Hold"));
		Assert.Contains("Grab", AudioSource.Started);
		Tap(KeyCode.F);
		Assert.Null(box.transform.parent);
		Assert.True(player.Actor.IsPlaying("Drop"));
		// Right after the drop the box keeps the Player layer, and it returns to Objects and casts
		// shadows again within half a second.
		Assert.Equal(Layers.Player, box.gameObject.layer);
		Run(0.5f);
		Assert.Equal(Layers.Objects, box.gameObject.layer);
		Assert.True(box.renderer.castShadows);
		Assert.False(box.rigidbody.isKinematic);
	}

	[Fact]
	public void Grab_RefusesHeavyAndPulseFieldObjectsWithVoiceLines()
	{
		HandProbe shielded = Thing(150f, 40f, Layers.Objects, Tags.Active);
		// A child named Pulse Field must stop the box from being grabbed.
		Level.Make("Pulse Field", shielded.transform, Vector3.zero);
		Run(0.2f);
		Tap(KeyCode.F);
		Run(0.3f);
		Assert.Null(hand.Held);
		Object.Destroy(shielded.gameObject);
		HandProbe heavy = Thing(150f, 40f, Layers.Objects, Tags.Active, 50f);
		Run(0.2f);
		Tap(KeyCode.F);
		// A 50-mass box is too heavy, and the first refusal plays line AF 1.
		Assert.Equal("AF 1", AudioSource.Started.Last());
		var lines = new HashSet<string>();
		// Retries every 1.1 s until three different lines have been heard, capped at 300 tries.
		// OrderBy then sorts them so the set can be compared in a fixed order.
		for (int i = 0; i < 300 && lines.Count < 3; i++)
		{
			Run(1.1f);
			Tap(KeyCode.F);
			lines.Add(AudioSource.Started.Last());
		}
		Assert.Equal(new[] { "AF 2", "Misc 1", "QT 0" }, lines.OrderBy(s => s));
		Assert.Null(heavy.transform.parent);
		Assert.DoesNotContain("Grab", AudioSource.Started);
	}

	[Fact]
	public void Job18_PanelInteractActivates()
	{
		Terminal panel = Panel(Tags.Active);
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		Assert.True(player.Actor.IsPlaying("Interact"));
		// The panel's sound starts only after a delay, not on the same step as the tap.
		Assert.False(panel.audio.isPlaying);
		Run(0.5f);
		Assert.True(panel.audio.isPlaying);
		Assert.Contains("Interact", AudioSource.Started);
	}

	[Fact]
	public void Panel_GloveTouchesAndInactivePanelIgnored()
	{
		Terminal panel = Panel(Tags.Untagged);
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		Run(0.6f);
		// An untagged panel ignores the tap.
		Assert.False(panel.audio.isPlaying);
		Glove(Guns.Synaptic);
		panel.tag = Tags.Active;
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		Assert.True(player.Actor.IsPlaying("Touch Panel"));
		Run(0.6f);
		Assert.True(panel.audio.isPlaying);
	}

	[Fact]
	public void Job19_LevitateAndRelease()
	{
		Glove(Guns.Synaptic);
		HandProbe box = Thing(200f, 100f, Layers.Synaptic, Tags.Active);
		// The first child of the spring object is the field shown around a levitated body.
		Transform field = hand.Spring.GetChild(0);
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		SpringJoint joint = box.GetComponent<SpringJoint>();
		Assert.Equal(hand.Spring.rigidbody, joint.connectedBody);
		Assert.False(box.rigidbody.useGravity);
		// While levitating, the field is moved onto the box and shown, and a release must move it
		// back under the spring and hide it.
		Assert.Equal(box.transform, field.parent);
		Assert.True(field.gameObject.activeSelf);
		Assert.True(Get<bool>(player, "Busy"));
		Assert.True(player.Actor.IsPlaying("Psychic Pulse"));
		Assert.Contains("Float", AudioSource.Started);
		Run(0.5f);
		Tap(KeyCode.Mouse0);
		Assert.Null(box.GetComponent<SpringJoint>());
		Assert.True(box.rigidbody.useGravity);
		Assert.Equal(hand.Spring, field.parent);
		Assert.False(field.gameObject.activeSelf);
		Assert.False(Get<bool>(player, "Busy"));
		Assert.Contains("Unfloat", AudioSource.Started);
	}

	[Fact]
	public void Levitate_TooHeavyOnlyTalks()
	{
		Glove(Guns.Synaptic);
		// With a mass of 499 the box is too heavy, so the tap only plays AF 1 and leaves the
		// player free.
		HandProbe box = Thing(200f, 100f, Layers.Objects, Tags.Untagged, 499f);
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		Assert.Null(box.GetComponent<SpringJoint>());
		Assert.Equal("AF 1", AudioSource.Started.Last());
		Assert.False(Get<bool>(player, "Busy"));
	}

	[Fact]
	public void Job20_PulserShoots()
	{
		Glove(Guns.Pulser);
		// The wall carries a WallCameraTypeA, so the shot's damage can be read from its Health.
		var wall = Thing(1000f, 400f, Layers.Level, Tags.Untagged).gameObject.AddComponent<WallCameraTypeA>();
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		Assert.True(player.Actor.IsPlaying("Pulsefire Shot"));
		Run(0.5f);
		// One pulse shot must take 8 to 11 from the camera's 20 health.
		Assert.InRange(20 - Get<int>(wall, "Health"), 8, 11);
		Assert.Contains("Shot", AudioSource.Started);
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
		Assert.Equal(wall.transform, GameObject.Find("Bullet Decal(Clone)").transform.parent);
		// The shot must start a camera earthquake.
		Assert.True(Get<float>(hand.transform.parent.GetComponent<vp_FPSCamera>(), "m_EarthQuakeTime") > 0f);
	}

	[Fact]
	public void Pulser_RechargesIn1_3sHoldsFireNearObjectsAndFractures()
	{
		Glove(Guns.Pulser);
		HandProbe wall = Thing(1000f, 400f, Layers.Level, Tags.Untagged);
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		Run(0.9f);
		// This second tap comes about 0.9 s after the first, inside the 1.3 s recharge, so it must
		// not fire.
		Tap(KeyCode.Mouse0);
		Run(0.5f);
		// The near box spans z 50 to 110, and with it in front of the hand the tap must hold fire.
		// Only the first shot may have sounded.
		HandProbe near = Thing(80f, 60f, Layers.Objects, Tags.Untagged);
		Run(0.2f);
		Tap(KeyCode.Mouse0);
		Run(0.5f);
		Assert.Single(AudioSource.Started, "Shot");
		Object.Destroy(near.gameObject);
		// Fires every 1.3 s until the wall reports a fracture, capped at 100 attempts.
		for (int i = 0; i < 100 && !wall.Got.Contains("Fracture"); i++)
		{
			Tap(KeyCode.Mouse0);
			Run(1.3f);
		}
		Assert.Contains("Fracture", wall.Got);
	}

	[Fact]
	public void Job21_PhotonCannonSlicesWhileHeld()
	{
		Glove(Guns.PhotonCannon);
		// The wall's near face is at z 1000, since its centre is at 2000 and its size 2000.
		HandProbe wall = Thing(2000f, 2000f, Layers.Level, Tags.Untagged);
		Run(0.2f);
		Input.Press(KeyCode.Mouse0);
		Run(0.2f);
		Assert.True(hand.PhotonBeam.gameObject.activeSelf);
		Assert.True(hand.LaserSpark.activeSelf);
		Assert.Contains("Beam", AudioSource.Started);
		Assert.True(hand.audio.isPlaying);
		// The beam's far point lies on the wall's near face, 1000 ahead.
		Assert.Equal(1000f, hand.PhotonBeam.GetComponent<LineRenderer>().GetPosition(1).z, 0);
		Input.SetAxis("Mouse X", 1f);
		Run(0.5f);
		// A slow sweep across the wall must cut it, sending at least one slice plane.
		Assert.NotEmpty(wall.Got.OfType<Plane>());
		Input.SetAxis("Mouse X", 30f);
		// A fast sweep of 30 must put out the spark without any exception appearing in the log.
		Run(0.5f);
		Assert.False(hand.LaserSpark.activeSelf);
		Assert.DoesNotContain("Exception", Log.ToString());
		Input.Release(KeyCode.Mouse0);
		Run(0.1f);
		Assert.False(hand.PhotonBeam.gameObject.activeSelf);
		Assert.False(hand.audio.isPlaying);
		Assert.True(player.Actor.IsPlaying("Pulser Idle"));
	}
}
