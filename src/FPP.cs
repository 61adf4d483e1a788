/*
 * Drives a first-person player from cInput actions: each frame it steers the vp_FPSController,
 * swaps its walk, run and crouch presets, and broadcasts Acting messages so child components can
 * animate. It tracks the equipped glove (Phaser) against the number unlocked (Gloves), crossfading
 * Actor animations and scheduling renderer show and hide calls by name through Invoke. OnGUI draws
 * the crosshair, the equipment boxes and an Escape quit prompt. ActivateNow and DeactivateNow call
 * PLAYER, and OnEnable subscribes Unfreeze and Freeze to PLAYER's IActivate and IDeactivate
 * events, so pausing and dying toggle Active that way. Damage lowers Health through Hurt, and
 * reaching zero leads through Die, Fade and FadeToDeath to a save and the main menu.
 */
using UnityEngine; 
using System.Collections; 

[RequireComponent (typeof (vp_FPSController))]
public class FPP: MonoBehaviour { 

/// <summary>
/// Gates all gameplay input in Update, and whether the crosshair is drawn; Freeze clears it and
/// Unfreeze sets it.
/// </summary>
public bool        Active = true; 
public GUISkin     Skin; 

public Transform   HUD; 
public Transform   TECHTREE; 
public Transform   BLOOD; 
public Renderer[]  Weapons; 
public AudioClip[] WeaponFX; 
public GUIStyle[]  EquipmentHUD; 
public AudioClip   QuitWarning; 

public Animation   Actor; 
public Camera      Cinematic; 
/// <summary>
/// While true, every equip method returns without changing the glove.
/// </summary>
private bool       Busy = false; 

private Transform  _PLAYER; 
private Camera     Eyes; 
private Camera     Glasses; 
private CharacterController Character; 
private vp_FPSController    Controller; 
private vp_FPSCamera        View;
/// <summary>
/// Crouched is the current stance; Crouch is whether the stance may change. LockCrouch(true) clears
/// Crouch when an overhead ray hits, and FreeCrouch restores it half a second after the rays come
/// back clear.
/// </summary>
private bool       Crouched = false; 
private bool       Crouch   = true; 

private AudioClip  LastClip;
private Texture    ImageCrosshair;
private RaycastHit Ceiling; 

/// <summary>
/// Warned makes the quit warning play once. Notified hides the Intro 'ESC' hint. Depart means the
/// quit prompt is open, and the cursor lock always follows its inverse.
/// </summary>
private bool       Warned = false; 
private bool       Notified = false; 
private bool       Depart = false;
private bool       ViewMenu = false; 
/// <summary>
/// When set, Update no longer changes ViewMenu; FinishGameplay sets it after death.
/// </summary>
private bool       LockMenu = false; 
/// <summary>
/// Time scale in force before pausing, restored on unpause.
/// </summary>
private float      LastTimeScale; 

private bool       OverPlatform = false; 
/// <summary>
/// Phaser holds a Guns constant for the equipped glove, and Update clamps it to the range
/// Guns.Hands to Gloves.
/// </summary>
protected int      Health    = 100; 
protected int      Gloves    = 0; 
protected int      Phaser    = 0; 

public void Freeze() { Active = false; LockMenu = false; } 
/// <summary>
/// Finds both cameras again by name. The weapon camera is switched on only when a glove at or above
/// Guns.Synaptic is equipped; otherwise its state is left as it was.
/// </summary>
public void Unfreeze() { 

Active = true; 
LockMenu = false; 

GameObject CamHands = GameObject.Find("Camera - Hands"); 
Eyes = CamHands.GetComponent<Camera>(); 

GameObject CamWeapon = GameObject.Find("Camera - Weapons"); 
Glasses = CamWeapon.GetComponent<Camera>(); 

if (Phaser < Guns.Synaptic) { 

Eyes.enabled = true; 

} else { 

Eyes.enabled = true; 
Glasses.enabled = true; 

} 

} 

/// <summary>
/// Ends play for good: hides the weapon camera and leaves only the hands camera on.
/// </summary>
public void FinishGameplay() { 

Eyes.enabled = true; 
Glasses.enabled = false; 
Active = false;

// Freeze, raised by DeactivateNow, clears the menu lock, so the lock is set after it.
DeactivateNow(); 

LockMenu = true; 

} 

private void ActivateNow()   { PLAYER.Activate(); } 
private void DeactivateNow() { PLAYER.Deactivate(); } 

/// <summary>
/// Reopens the PlayerHUD.iHUD gate that each equip method closes, after a delay set by Invoke.
/// </summary>
private void ResetiHUD() { PlayerHUD.iHUD = true; } 

/// <summary>
/// The subscriptions here are paired with the removals in OnDisable, so a disabled component
/// receives no PLAYER events.
/// </summary>
void OnEnable() { 

useGUILayout = false;
PLAYER.IActivate   += Unfreeze; 
PLAYER.IDeactivate += Freeze;   

} 

void OnDisable() { 

PLAYER.IActivate   -= Unfreeze; 
PLAYER.IDeactivate -= Freeze; 

} 

/// <summary>
/// Applies only in the web player. The last two assignments run whatever Focus is, so the cursor
/// ends up locked unless the quit prompt is open.
/// </summary>
private void OnApplicationFocus(bool Focus) { 

if (!Application.isWebPlayer) return; 

if (Focus) { 

          Screen.lockCursor = true; 
          Screen.showCursor = false; 

} 

Screen.lockCursor = !Depart; 
Screen.showCursor = Depart; 

} 

private void Awake() { 

// Loads the saved sensitivity before Start copies it into View.
if (PlayerPrefs.HasKey("MouseSensitivity")) 
cInput.MouseSensitivity = PlayerPrefs.GetFloat("MouseSensitivity"); 

LastTimeScale = Time.timeScale; 

} 

private void Start() 
{ 

// The Pause coroutine polls the pause key every frame for the life of this component.
StartCoroutine(Pause()); 

Screen.lockCursor = true; 
Screen.showCursor = false; 

        _PLAYER          = GameObject.Find("_PLAYER").transform; 
        Character        = GetComponent<CharacterController>(); 
        Controller       = GetComponent<vp_FPSController>(); 
        View             = GetComponentInChildren<vp_FPSCamera>(); 

GameObject CamHands = GameObject.Find("Camera - Hands"); 
Eyes = CamHands.GetComponent<Camera>(); 

GameObject CamWeapon = GameObject.Find("Camera - Weapons"); 
Glasses = CamWeapon.GetComponent<Camera>(); 
// The weapon camera stays off until a glove is equipped.
Glasses.enabled = false;
 
Controller.Load("UFPC/CON-Walk"); 
View.Load("UFPC/CAM-Walk"); 

ImageCrosshair = Resources.Load("Crosshair") as Texture; 

View.MouseSensitivity = new Vector2 (cInput.MouseSensitivity, cInput.MouseSensitivity); 

// The number of unlocked gloves is read per level from DATA.
Gloves = DATA.GetGloves(Application.loadedLevelName); 

} 

private void Update() {

// Menu opens only when no Cinematic is set and closes only while the quit prompt is shut. In the
// Intro level it is forced open every frame.
if (!LockMenu) { 

if (cInput.GetKeyDown("Menu") && !ViewMenu && Cinematic == null) ViewMenu = true; 
else if (cInput.GetKeyDown("Menu") && ViewMenu && !Depart) ViewMenu = false; 

if (Application.loadedLevelName == "Intro") ViewMenu = true; 

} 

if (!Active) return; 

// A timer running out kills the player once, because Die clears Active.
if (Active && TimerHUD.Timeout) { Die(); return; } 

if (cInput.GetKey("Move On"))    Controller.MoveForward(); 
if (cInput.GetKey("Move Back"))  Controller.MoveBack(); 
if (cInput.GetKey("Move Left"))  Controller.MoveLeft(); 
if (cInput.GetKey("Move Right")) Controller.MoveRight(); 

// The 0.55 acceleration threshold tells the run preset from the walk preset, so Run swaps only to
// the other one.
if (cInput.GetKeyDown("Run") && !Crouched && Controller.MotorAcceleration < .55f) 
Controller.Load("UFPC/CON-Run"); 

if (cInput.GetKeyUp("Run") && Controller.MotorAcceleration > .55f) 
Controller.Load("UFPC/CON-Walk");

// Picks the movement animation from acceleration. Below 0.40 broadcasts walk and above it
// broadcasts run; exactly 0.40, airborne, crouched or idle all broadcast ActingStop.
if (
(cInput.GetKey("Move On")
||
cInput.GetKey("Move Back")  
||
cInput.GetKey("Move Left")  
||
cInput.GetKey("Move Right")) 
&& Controller.IsGrounded() && !Crouched && Controller.MotorAcceleration < .40f) 

gameObject.BroadcastMessage("ActingWalk"); 

else if (
(cInput.GetKey("Move On")
||
cInput.GetKey("Move Back")  
||
cInput.GetKey("Move Left")  
||
cInput.GetKey("Move Right")) 
&& Controller.IsGrounded() && !Crouched && Controller.MotorAcceleration > .40f) 

gameObject.BroadcastMessage("ActingRun"); 

else 

gameObject.BroadcastMessage("ActingStop"); 

// Jump while crouched stands the player up instead of jumping.
if (cInput.GetKeyDown("Jump") && !Crouched) { 

Controller.Jump();  
gameObject.BroadcastMessage("ActingJump", SendMessageOptions.RequireReceiver);

} else if (cInput.GetKeyDown("Jump") && Crouched) 

DontCrouch(); 

if (cInput.GetKeyDown("Crouch")) 

if (Crouch && !Crouched) DoCrouch(); 
else if (Crouch) DontCrouch(); 

if (cInput.GetButtonUp("Free-Hands")) 

EquipFreeHands(); 

if (cInput.GetButtonUp("Glove A")) 

EquipSynaptic(); 

if (cInput.GetButtonUp("Glove B")) 

EquipPulser(); 

if (cInput.GetButtonUp("Glove C")) 

EquipCannon(); 

if (cInput.GetButtonUp("Last Glove")) 

EquipLastGlove(); 

if (cInput.GetButtonUp("Next Glove")) 

EquipNextGlove(); 

// Drops back to bare hands if Phaser is above the unlocked count or below Hands.
if (Phaser > Gloves || Phaser < Guns.Hands) Phaser = Guns.Hands;  

// Four ray origins sit one character radius left, right, front and back of the camera, 5 units
// below it. Each casts up for half the character height; any hit blocks stance changes, and if
// none hits while blocked, FreeCrouch is scheduled.
Vector3 Left  = new Vector3(View.transform.position.x - Character.radius, View.transform.position.y - 5f, View.transform.position.z); 
Vector3 Right = new Vector3(View.transform.position.x + Character.radius, View.transform.position.y - 5f, View.transform.position.z); 
Vector3 Front = new Vector3(View.transform.position.x, View.transform.position.y - 5f, View.transform.position.z + Character.radius); 
Vector3 Back  = new Vector3(View.transform.position.x, View.transform.position.y - 5f, View.transform.position.z - Character.radius); 

if (Physics.Raycast(Front, Vector3.up, out Ceiling, Character.height / 2f)) { 

Debug.DrawLine(Front, Ceiling.point, Color.yellow); 
LockCrouch(true); 

} else if (Physics.Raycast(Back, Vector3.up, out Ceiling, Character.height / 2f)) { 

Debug.DrawLine(Back, Ceiling.point, Color.yellow); 
LockCrouch(true); 

} else if (Physics.Raycast(Left, Vector3.up, out Ceiling, Character.height / 2f)) { 

Debug.DrawLine(Left, Ceiling.point, Color.yellow); 
LockCrouch(true); 

} else if (Physics.Raycast(Right, Vector3.up, out Ceiling, Character.height / 2f)) { 

Debug.DrawLine(Right, Ceiling.point, Color.yellow); 
LockCrouch(true); 

} else if (!Crouch) Invoke("FreeCrouch", .5f); 

} 

private void LateUpdate() {

if (OverPlatform) return; 

// Vector3.Slerp clamps t to 0..1, so once Time.time reaches 1 this sets the velocity straight to
// zero each frame. The empty catch swallows any exception, such as when no Rigidbody is attached.
try { rigidbody.velocity = Vector3.Slerp (rigidbody.velocity, Vector3.zero, Time.time); } catch {} 

} 

private void OnGUI() { 

// With a "Version" key saved, nothing at all is drawn or handled here.
if (PlayerPrefs.HasKey("Version")) return; 

// A 32 by 32 crosshair is centred on screen only with bare hands and the tech tree hidden.
if (Active && Phaser < Guns.Synaptic && !TECHTREE.gameObject.activeSelf) { 

GUI.color = new Color (.9f, .9f, 1f, .665f); 
GUI.DrawTexture(new Rect (Screen.width / 2 - 16, Screen.height / 2 - 16, 32, 32), ImageCrosshair); 

} 

GUI.color = Color.white;

// Returning here skips the equipment boxes and all Escape handling, so the quit prompt works only
// while the menu is shown or in the Intro level.
if (!ViewMenu && Application.loadedLevelName != "Intro") { 

if (HUD != null && HUD.gameObject.activeSelf) HUD.gameObject.SetActive(false); 
return; 

} else { 

if (HUD != null && !HUD.gameObject.activeSelf) HUD.gameObject.SetActive(true); 

} 

// Draws one 64-pixel box per unlocked glove, right to left in 66-pixel steps from the screen edge,
// dimming every box but the equipped one. For Gloves 2 that is Pulser at width-198, Synaptic at
// width-132 and Hands at width-66; any other count outside 1 to 3 shows Hands only.
switch (Gloves) 
{

case 1: 

if (Phaser != Guns.Synaptic) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 132, Screen.height - 66, 64, 64), "", EquipmentHUD[1]); 

GUI.enabled = true; 

if (Phaser != Guns.Hands) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 66, Screen.height - 66, 64, 64), "", EquipmentHUD[0]); 

GUI.enabled = true; 

break; 

case 2: 

if (Phaser != Guns.Pulser) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 198, Screen.height - 66, 64, 64), "", EquipmentHUD[2]); 

GUI.enabled = true; 

if (Phaser != Guns.Synaptic) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 132, Screen.height - 66, 64, 64), "", EquipmentHUD[1]); 

GUI.enabled = true; 

if (Phaser != Guns.Hands) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 66, Screen.height - 66, 64, 64), "", EquipmentHUD[0]); 

GUI.enabled = true; 

break; 

case 3: 

if (Phaser != Guns.PhotonCannon) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 264, Screen.height - 66, 64, 64), "", EquipmentHUD[3]); 

GUI.enabled = true; 

if (Phaser != Guns.Pulser) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 198, Screen.height - 66, 64, 64), "", EquipmentHUD[2]); 

GUI.enabled = true; 

if (Phaser != Guns.Synaptic) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 132, Screen.height - 66, 64, 64), "", EquipmentHUD[1]); 

GUI.enabled = true; 

if (Phaser != Guns.Hands) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 66, Screen.height - 66, 64, 64), "", EquipmentHUD[0]); 

GUI.enabled = true; 

break; 

default: 

if (Phaser != Guns.Hands) GUI.enabled = false; 

GUI.Box(new Rect(Screen.width - 66, Screen.height - 66, 64, 64), "", EquipmentHUD[0]); 

GUI.enabled = true; 

break; 

} 

// In the editor the toggle fires on key release, in a build on key press.
if (Application.isEditor) { 

if (Input.GetKeyUp(KeyCode.Escape)) { 

if (Application.loadedLevelName == "Intro") ViewMenu = true; 

Notified = true; 

Depart = !Depart; 

Screen.showCursor = Depart; 
Screen.lockCursor = !Depart; 

} 

} else { 

if (Input.GetKeyDown(KeyCode.Escape)) {

if (Application.loadedLevelName == "Intro") ViewMenu = true; 

Notified = true; 

Depart = !Depart; 

Screen.showCursor = Depart; 
Screen.lockCursor = !Depart; 

} 

} 

// While Escape or Tab is held, Depart is forced true; on the first call with neither held, Depart
// is cleared again.
if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Tab)) {

if (Application.loadedLevelName == "Intro") ViewMenu = true; 

Notified = true; 

Depart = true; 
 
Screen.showCursor = Depart; 
Screen.lockCursor = !Depart; 

} else if (Depart) {

Depart = false; 

Screen.showCursor = Depart; 
Screen.lockCursor = !Depart; 

} 

GUI.skin = Skin; 

if (Depart) { 

// Keeps the current clip so it can be restored when the prompt closes.
if (Active && !Warned && audio.clip != QuitWarning) { 

Warned = true; 

LastClip   = audio.clip;
audio.clip = QuitWarning; audio.Play(); 

} 

// Quitting saves the level with 0 and the glove count, the same save FadeToDeath makes, then loads
// the main menu.
if (GUI.Button(new Rect(Screen.width / 2 - 155, Screen.height - 40, 150, 25), "Let Me Out!")) { 

Freeze(); 
DATA.Save(Application.loadedLevelName, 0, Gloves); 
Application.LoadLevel("Main Menu"); 

} 

if (GUI.Button(new Rect(Screen.width / 2 + 5, Screen.height - 40, 150, 25), "Nevermind!")) { 

Depart = false; 
Screen.lockCursor = !Depart; 

} 

} else { 

// Outside the Intro level the hint is marked as seen at once, so it appears only in the Intro.
if (!Notified && Application.loadedLevelName != "Intro") Notified = true; 

if (!Notified && Application.loadedLevelName == "Intro") 

GUI.Label(new Rect(Screen.width / 2 - 20, Screen.height - 30, 50, 25), "'ESC'"); 

// Restores the clip without playing it.
if (audio.clip == QuitWarning) { 

audio.clip = LastClip; 

} 

} 

} 

private void OnControllerColliderHit(ControllerColliderHit hit) { 

Rigidbody body = hit.collider.attachedRigidbody; 

if (body == null || body.isKinematic) return; 
// Skips hits made while moving mostly downward (the direction is normalised), such as landing on a
// body, so only sideways contact pushes.
if (hit.moveDirection.y < -0.3f) return; 

// Only bodies on the Default, Debris and Objects layers are pushed.
if (hit.gameObject.layer != Layers.Default && hit.gameObject.layer != Layers.Objects && hit.gameObject.layer != Layers.Debris) return; 

// Lighter bodies are pushed harder. Mass 50 gives 100 times the horizontal move direction as
// velocity; mass 150 or more gives 0.
int Power = 150 - (int)body.mass; 
if (Power < 0) Power = 0; 

Vector3 Push = new Vector3(hit.moveDirection.x, 0f, hit.moveDirection.z); 
body.velocity = Push * Power; 

} 

private void OnRayEnter() 
{ 

// The int overload of Random.Range excludes its upper bound, so damage is 35 to 64.
Hurt(Random.Range(35, 65)); 

} 

private void OnPlatform() 
{ 

OverPlatform = true; 

} 

private void OnLeavePlatform() 
{ 

OverPlatform           = false; 
// Leaving a platform returns this transform under the _PLAYER object.
transform.parent = _PLAYER; 

} 

/// <summary>
/// Toggles pause from Active and Time.timeScale, by the same rule as the Pause coroutine.
/// </summary>
public void DoPause(bool Do) { 

if (Active && Time.timeScale != 0f) { 

// Unpausing needs both Active false and a time scale of 0, so a dead player, with Active false and
// time running, is never unpaused here.
DeactivateNow(); 

LastTimeScale = Time.timeScale; 

Time.timeScale = 0f; 

Globals.Paused = true; 

} else if (!Active && Time.timeScale == 0f) { 

ActivateNow(); 

Time.timeScale = LastTimeScale; 

Globals.Paused = false; 

} 

} 

public void SetIdle() { Busy = false; } 
public void SetBusy() { Busy = true; } 

/// <summary>
/// An ID at or below the current count is ignored. Otherwise the count rises to ID, capped at
/// Weapons.Length; for example, Gloves 1 and ID 3 give 3 if Weapons has at least 3 entries. The
/// glove is then equipped, though the equip method can still refuse.
/// </summary>
public void AddGlove(int ID) { 

if (ID <= Gloves) return; 

Gloves++; if (Gloves < ID) Gloves = ID; 

if (Gloves > Weapons.Length) Gloves = Weapons.Length; 

if (ID == Guns.Synaptic)     EquipSynaptic(); 
if (ID == Guns.Pulser)       EquipPulser(); 
if (ID == Guns.PhotonCannon) EquipCannon(); 

} 

public void PlaySoundFX(float Delay, AudioClip Clip) { StartCoroutine(QueueSoundFX(Delay, Clip)); } 

public int Phasers()    { return Phaser; } 
public int CheckGloves() { return Gloves; } 

private void ShowWeapon()     { Glasses.enabled = true; } 
/// <summary>
/// Also turns the phaser off through PLAYER.
/// </summary>
private void HideWeapon()     { 

Glasses.enabled = false; 
PLAYER.PhaserOFF(); 

} 

/// <summary>
/// Each show and hide skips an empty Weapons slot. They are called by name through Invoke, so
/// renaming them breaks the timed calls.
/// </summary>
private void ShowCannon()     { if (Weapons[0] == null) return; Weapons[0].renderer.enabled = true; } 
private void HideCannon()     { if (Weapons[0] == null) return; Weapons[0].renderer.enabled = false; } 
private void ShowTeleporter() { if (Weapons[1] == null) return; Weapons[1].renderer.enabled = true; } 
private void HideTeleporter() { if (Weapons[1] == null) return; Weapons[1].renderer.enabled = false; } 
private void ShowMaterializer() { if (Weapons[2] == null) return; Weapons[2].renderer.enabled = true; }  
private void HideMaterializer() { if (Weapons[2] == null) return; Weapons[2].renderer.enabled = false; }  
private void ShowBeam()       { if (Weapons[3] == null) return; Weapons[3].renderer.enabled = true; }  
private void HideBeam()       { if (Weapons[3] == null) return; Weapons[3].renderer.enabled = false; }     


public bool IsCrouched() { return Crouched; } 

private void FreeCrouch() { Crouch = true; } 
private void LockCrouch(bool Value) { Crouch = !Value; } 

/// <summary>
/// Needs stance changes allowed and the player grounded. Each crouch heals 1, and the capsule
/// shrinks to 120.
/// </summary>
private void DoCrouch() { 

if (!Crouch || !Controller.IsGrounded()) return; 

Crouched = true; 

Recover(1); 

Character.height = 120f; 

View.Load("UFPC/CAM-Crouch"); 
Controller.Load("UFPC/CON-Crouch"); 

} 

private void DontCrouch() { 

if (!Crouch || !Controller.IsGrounded()) return; 

Crouched = false; 

// Lifts the capsule by 130 before restoring the 200 height. The springs are stopped and snapped so
// the camera jumps to the standing pose.
Character.Move(new Vector3(0f, 130f, 0f)); 
Character.height = 200f; 

View.StopSprings(); 
View.SnapSprings(); 

View.Load("UFPC/CAM-Walk"); 
Controller.Load("UFPC/CON-Walk"); 

} 

/// <summary>
/// Timings use the length of Actor's default clip, not the crossfaded ones. The iHUD gate stays
/// shut for 3 seconds here, against 1 second for the glove equips.
/// </summary>
private void EquipFreeHands() { 

if (!PlayerHUD.iHUD || Phaser == Guns.Hands || Busy) return; 

Phaser = Guns.Hands; 

PlayerHUD.iHUD = false; 
 
Actor.CrossFade("Remove Glove", .2f); 
Actor.CrossFadeQueued("Idle", .2f, QueueMode.CompleteOthers, PlayMode.StopAll); 

Invoke("HideCannon", Actor.clip.length); 
Invoke("HideTeleporter", Actor.clip.length); 
Invoke("HideMaterializer", Actor.clip.length); 
Invoke("HideBeam", Actor.clip.length / 1.1f);
Invoke("HideWeapon",   Actor.clip.length); 

PlaySoundFX(0.6f, WeaponFX[2]); 

Invoke("ResetiHUD", 3f); 

} 

private void EquipSynaptic() { 

if (!PlayerHUD.iHUD || Phaser == Guns.Synaptic || Busy) return; 

// Equipping waits until an idle animation is playing, so a glove change in progress cannot be
// interrupted.
if (!Actor.IsPlaying("Idle") && !Actor.IsPlaying("Pulser Idle")) return;  

if (Gloves >= Guns.Synaptic) Phaser = Guns.Synaptic; 
else return; 

if (Phaser != Guns.Hands) Glasses.enabled = true; 
else Glasses.enabled = false; 

PlayerHUD.iHUD = false; 

ShowWeapon(); 

Actor.CrossFade("Equip Glove", .2f, PlayMode.StopAll); PLAYER.PhaserON(); 
Actor.CrossFadeQueued("Pulser Idle", .8f, QueueMode.CompleteOthers, PlayMode.StopAll); 

Invoke("HideCannon", Actor.clip.length); 
Invoke("HideTeleporter", Actor.clip.length); 
Invoke("HideMaterializer", Actor.clip.length); 
Invoke("HideBeam", Actor.clip.length / 1.1f);

audio.PlayOneShot(WeaponFX[0]); 

Invoke("ResetiHUD", 1f); 

} 

private void EquipPulser() { 

if (!PlayerHUD.iHUD || Phaser == Guns.Pulser || Busy) return;  

if (!Actor.IsPlaying("Idle") && !Actor.IsPlaying("Pulser Idle")) return;  

if (Gloves >= Guns.Pulser) Phaser = Guns.Pulser; 
else return; 

if (Phaser != Guns.Hands) Glasses.enabled = true; 
else Glasses.enabled = false; 

PlayerHUD.iHUD = false; 

Actor.CrossFade("Remove Glove", .6f); PLAYER.PhaserON(); Invoke("ShowCannon", Actor.clip.length / 1.65f); 
Actor.CrossFadeQueued("Equip Glove", .4f, QueueMode.CompleteOthers, PlayMode.StopAll); 
Actor.CrossFadeQueued("Pulser Idle", .6f, QueueMode.CompleteOthers, PlayMode.StopAll); 

Invoke("HideTeleporter", Actor.clip.length); 
Invoke("HideMaterializer", Actor.clip.length); 
Invoke("HideBeam", Actor.clip.length / 1.1f);

PlaySoundFX(.45f, WeaponFX[1]); 

Invoke("ResetiHUD", 1f); 

} 

private void EquipCannon() { 

if (!PlayerHUD.iHUD || Phaser == Guns.PhotonCannon || Busy) return;  

if (!Actor.IsPlaying("Idle") && !Actor.IsPlaying("Pulser Idle")) return; 

// Unlike the other gloves, the cannon needs the count to equal PhotonCannon exactly.
if (Gloves == Guns.PhotonCannon) Phaser = Guns.PhotonCannon; 
else return; 

if (Phaser != Guns.Hands) Glasses.enabled = true; 
else Glasses.enabled = false; 

PlayerHUD.iHUD = false; 

Actor.CrossFade("Remove Glove", 1f, PlayMode.StopAll); PLAYER.PhaserON(); Invoke("ShowBeam", Actor.clip.length / 1.1f); 
Actor.CrossFadeQueued("Equip Glove", .4f, QueueMode.CompleteOthers, PlayMode.StopAll); 
Actor.CrossFadeQueued("Pulser Idle", .6f, QueueMode.CompleteOthers, PlayMode.StopAll); 

Invoke("HideCannon", Actor.clip.length); 
Invoke("HideTeleporter", Actor.clip.length); 
Invoke("HideMaterializer", Actor.clip.length); 

PlaySoundFX(.45f, WeaponFX[1]); 

Invoke("ResetiHUD", 1f); 

} 

/// <summary>
/// Steps one glove down through the equip methods, so their gates still apply; bare hands is the
/// bottom.
/// </summary>
private void EquipLastGlove() { 

if (Phaser == Guns.Hands) return; 
if (Phaser == Guns.Synaptic) { EquipFreeHands(); return; } 
if (Phaser == Guns.Pulser) { EquipSynaptic(); return; } 
if (Phaser == Guns.PhotonCannon) { EquipPulser(); return; } 

} 

/// <summary>
/// Steps one glove up the same way; the cannon is the top.
/// </summary>
private void EquipNextGlove() { 

if (Phaser == Guns.Hands) { EquipSynaptic(); return; } 
if (Phaser == Guns.Synaptic) { EquipPulser(); return; } 
if (Phaser == Guns.Pulser) { EquipCannon(); return; } 
if (Phaser == Guns.PhotonCannon) return; 

} 

/// <summary>
/// With its only caller passing 1, Health never rises above 100.
/// </summary>
private void Recover(int Value) { 

if (Health < 100) Health += Value; 

} 

private void Penalise() { 

transform.root.BroadcastMessage("Penalised"); 
// Broadcasts to the whole hierarchy root first, then deals 5 to 9 damage.
Hurt(Random.Range(5, 10)); 

} 

private void Hurt(int Value) { 

// The blood overlay turns on with every hit, lethal or not.
BLOOD.gameObject.SetActive(true); 

Health -= Value; 

// At zero or below the player dies, once: Die clears Active. Otherwise the hurt reaction is
// broadcast.
if (Health <= 0) { if (Active) Die(); } 
else BroadcastMessage("ActingHurt"); 

} 

private void Die() {


// Any exception from PLAYER.Die is swallowed so the rest of the death sequence still runs.
try   { PLAYER.Die(); } catch {} 

if (HUD != null)
HUD.parent.gameObject.SetActive(false); 

FinishGameplay(); 

BLOOD.gameObject.SetActive(true);  

BroadcastMessage("Dead"); 

Crouched = true; 

// Collapsing the capsule to height 5 with the crouch controller drops the view to the floor.
Character.height = 5f;

View.Load("UFPC/CAM-Walk"); 
Controller.Load("UFPC/CON-Crouch"); 

Invoke("Fade", 5f); 

} 

/// <summary>
/// The fade starts 5 seconds after death and the menu loads 25 seconds later, about 30 seconds in
/// all. Invoke runs on scaled time.
/// </summary>
private void Fade() {

CameraFadeOut FADE = GetComponentInChildren<CameraFadeOut>(); 
try { FADE.enabled = true; } catch {} 

Invoke("FadeToDeath", 25f); 

} 

private void FadeToDeath() { DATA.Save(Application.loadedLevelName, 0, Gloves); 
Application.LoadLevel("Main Menu"); } 

private IEnumerator QueueSoundFX(float Delay, AudioClip Clip) { yield return new WaitForSeconds (Delay); audio.PlayOneShot(Clip); } 

/// <summary>
/// yield return null resumes every frame even when Time.timeScale is 0, so the same key can
/// unpause.
/// </summary>
private IEnumerator Pause() { 

while (true) { 

if (cInput.GetButtonUp("Pause Game")) { 

if (Active && Time.timeScale != 0f) { 

DeactivateNow(); 

LastTimeScale = Time.timeScale; 

Time.timeScale = 0f; 

Globals.Paused = true; 

} else if (!Active && Time.timeScale == 0f) { 

ActivateNow(); 

Time.timeScale = LastTimeScale; 

Globals.Paused = false; 

} 

} 

yield return null; 

} 

} 

} 
