using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
	static vp_FPSCamera View(FPP p) { return p.GetComponentInChildren<vp_FPSCamera>(); }

	[Fact]
	public void Job13_MouseLook()
	{
		FPP player = Player();
		Input.SetAxis("Mouse X", 2f);
		Input.SetAxis("Mouse Y", 1f);
		Run(0.5f);
		// Positive Mouse X must turn the body's world yaw to somewhere between 5 and 90 degrees
		// within half a second.
		Assert.InRange(player.transform.eulerAngles.y, 5f, 90f);
		// Euler x between 270 and 355 is the wrapped form of a pitch between −90 and −5, so
		// positive Mouse Y must tilt the camera by a negative angle.
		Assert.InRange(View(player).transform.localEulerAngles.x, 270f, 355f);
		// Frames run with timeScale 0 have a zero time step, and after time resumes m_Yaw must
		// still be a number rather than NaN.
		Time.timeScale = 0f;
		Run(0.2f);
		Time.timeScale = 1f;
		Run(0.2f);
		Assert.False(float.IsNaN(Get<float>(View(player), "m_Yaw")));
	}

	[Fact]
	public void MouseLookSensitivityPitchLimitAndFreeze()
	{
		// The preference is stored before the player is built, and cInput.MouseSensitivity is
		// reset to 1 afterwards, so the expected (3, 3) is the value in force when the camera was
		// created.
		PlayerPrefs.SetFloat("MouseSensitivity", 3f);
		FPP player = Player();
		cInput.MouseSensitivity = 1f;
		vp_FPSCamera view = View(player);
		Assert.Equal(new Vector2(3f, 3f), view.MouseSensitivity);
		// Mouse Y of 50 held for a full second must stop at a pitch of exactly 90.
		Input.SetAxis("Mouse Y", 50f);
		Run(1f);
		Assert.Equal(90f, Get<float>(view, "m_Pitch"));
		// Once the player is deactivated, five more units of Mouse X for half a second may change
		// the yaw by at most one degree either way.
		PLAYER.Deactivate();
		float yaw = Get<float>(view, "m_Yaw");
		Input.SetAxis("Mouse X", 5f);
		Run(0.5f);
		Assert.InRange(Get<float>(view, "m_Yaw") - yaw, -1f, 1f);
	}

	/// <summary>
	/// Steps 40 frames and returns the largest value swing gives after any of them; since the
	/// maximum starts at 0, it returns 0 when every value is negative.
	/// </summary>
	static float Most(System.Func<float> swing)
	{
		float most = 0f;
		for (int i = 0; i < 40; i++)
		{
			Host.Step(Frame);
			most = Mathf.Max(most, swing());
		}
		return most;
	}

	[Fact]
	public void Job14_CameraSprings()
	{
		FPP player = Player();
		vp_FPSCamera view = View(player);
		Transform cam = view.transform;
		// Snapping first puts the springs at rest, so any swing measured later comes from the move
		// and the keys below.
		view.SnapSprings();
		// After the player is moved up to y 300, the camera's local height must drop more than 2
		// below its rest height of 180 at some point during the next 40 frames.
		player.transform.position = new Vector3(0f, 300f, 0f);
		Assert.True(Most(() => 180f - cam.localPosition.y) > 2f);
		Assert.DoesNotContain("has no receiver", Log.ToString());
		Input.Press(KeyCode.W);
		// Holding W must move the camera more than 1 away from 180 in either direction.
		Assert.True(Most(() => Mathf.Abs(cam.localPosition.y - 180f)) > 1f);
		Input.Release(KeyCode.W);
		Run(2f);
		// Zeroing the bob leaves only the strafe tilt, which the roll check then measures on its
		// own.
		view.BobAmplitude = Vector4.zero;
		Input.Press(KeyCode.D);
		// The roll's distance from zero is taken across the 360 wrap, for example z = 359.3 gives
		// min(359.3, 0.7) = 0.7.
		Assert.True(Most(() => Mathf.Min(cam.localEulerAngles.z, 360f - cam.localEulerAngles.z)) > .5f);
	}

	[Fact]
	public void CameraCallsSnapStopForceShakeZoomAndAngle()
	{
		FPP player = Player();
		vp_FPSCamera view = View(player);
		Transform cam = view.transform;
		view.AddForce(0f, -5f, 0f);
		// StopSprings must cancel the force just added, so after one frame the height is still 180
		// to two decimals.
		view.StopSprings();
		Host.Step(Frame);
		Assert.Equal(180f, cam.localPosition.y, 2);
		// Without a stop, the same force must lower the camera by more than 3 in a single frame.
		view.AddForce(0f, -5f, 0f);
		Host.Step(Frame);
		Assert.True(cam.localPosition.y < 177f);
		view.SnapSprings();
		Host.Step(Frame);
		Assert.Equal(180f, cam.localPosition.y, 2);
		view.DoStomp(3f);
		Host.Step(Frame);
		Assert.True(cam.localPosition.y < 178f);
		view.DoBomb(1f);
		Run(0.2f);
		Assert.True(cam.localPosition.x > 0.5f);
		view.RenderingFieldOfView = 80f;
		// Zoom eases toward the new field of view: after 0.2 s it is between 61 and 79, and after
		// 0.6 s in total it reaches 80 to one decimal.
		view.Zoom();
		Run(0.2f);
		Assert.InRange(view.camera.fieldOfView, 61f, 79f);
		Run(0.4f);
		Assert.Equal(80f, view.camera.fieldOfView, 1);
		view.RenderingFieldOfView = 50f;
		// SnapZoom applies the value at once, with no frame stepped.
		view.SnapZoom();
		Assert.Equal(50f, view.camera.fieldOfView);
		// SetAngle takes a yaw of 90 for the body and a pitch of 10 for the camera, and both must
		// hold within 0.2 after one frame.
		view.SetAngle(90f, 10f);
		Host.Step(Frame);
		Assert.InRange(player.transform.eulerAngles.y, 89.8f, 90.2f);
		Assert.InRange(cam.localEulerAngles.x, 9.8f, 10.2f);
		player.GetComponentInChildren<HighLightTrigger>().enabled = false;
		// With ShakeSpeed at 1, half a second of shaking must move the body yaw more than 2
		// degrees away from the 90 set above.
		view.ShakeSpeed = 1f;
		Run(0.5f);
		Assert.True(Mathf.Abs(player.transform.eulerAngles.y - 90f) > 2f);
	}

	[Fact]
	public void Job15_Presets()
	{
		FPP player = Player();
		View(player).Load("UFPC/CAM-Crouch");
		player.GetComponent<vp_FPSController>().Load("UFPC/CON-Run");
		Run(5f);
		// After 5 s, the crouch preset must have settled the camera at a local height of 140.
		Assert.Equal(140f, View(player).transform.localPosition.y, 0);
		Assert.Equal(.6f, player.GetComponent<vp_FPSController>().MotorAcceleration);

		// The rig starts inactive. Each gun sits inside its own holder under it, and the camera
		// component is added before activation, so the weapons already exist when the camera
		// starts up.
		var cam = Level.Make("Cam", new GameObject("Rig").AddComponent<CharacterController>().transform, Vector3.zero);
		cam.SetActive(false);
		foreach (string gun in new[] { "rifle", "Pistol" })
			Level.Make(gun, Level.Make(gun + " holder", cam.transform, Vector3.zero).transform, Vector3.zero).AddComponent<vp_FPSWeapon>();
		var view = cam.AddComponent<vp_FPSCamera>();
		cam.SetActive(true);
		view.SetWeapon(2);
		view.SetWeapon(3);
		view.SetWeaponLayer(Layers.Weapon);
		// The request for 3 is expected to leave weapon 2 current, because only two weapons exist.
		Assert.Equal(2, view.CurrentWeaponID);
		Assert.True(view.CurrentWeapon.gameObject.activeInHierarchy);
		// GameObject.Find returns only active objects, so this asserts that the holder of the
		// weapon that is not current has been deactivated.
		Assert.Null(GameObject.Find("Pistol holder"));
		Assert.Equal(Layers.Weapon, view.CurrentWeapon.gameObject.layer);
	}
}
