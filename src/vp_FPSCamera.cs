using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;


#region class vp_FPSCamera
[RequireComponent(typeof(Camera))]
public class vp_FPSCamera : MonoBehaviour
{



FPP FPPC; //HDFPS
public CharacterController Controller; //controls movement and collisions and stuff NOTE: PUT THE CHARACTER CONTROLLER COMPONENT IN THE GAME OBJECT'S PARENT.
public bool MouseAcceleration; //if true: faster mouse movements turn the camera faster
private float m_FinalZoomTime = 0.0f; //time at which the current zoom ends
private vp_Spring m_PositionSpring = null; //moves the camera exact amounts
private vp_Spring m_PositionSpring2 = null; //moves the camera exact amounts
private float m_Pitch = 0.0f; //vertical mouse movement
private float m_Yaw = 0.0f; //horizontal mouse movement
private vp_Spring m_RotationSpring = null; //rotates the camera exact amounts
public float ShakeSpeed; //optional random fluctuation of rotation (ex: you're scarred of Slender Man so you start looking a little around)
public vp_FPSCamera.BobStepDelegate BobStepCallback;
private float m_LastUpBob;
private bool m_BobWasElevating;
private float m_HighestFallSpeed;
private bool m_WasGroundedLastFrame = false;
private float m_EarthQuakeTime;
private float m_Delta;
private int m_CurrentWeaponID; //ID of the weapon chosen in vp_FPSCamera.
private vp_FPSWeapon m_CurrentWeapon; //the weapon components in the chosen weapon.
private vp_FPSShooter m_CurrentShooter;
private AudioListener m_AudioListener;
public bool Persist;
public Vector2 MouseSensitivity = new Vector2(0, 0); //horizontal/vertical sensitivity
public int MouseSmoothSteps = 10; //mouse smoothing strength
public float MouseSmoothWeight = 0.5f; //mouse smoothing weight
public float MouseAccelerationThreshold = 0.4f; //if MouseAcceleration is true, mouse movement that exceeds this value gets accelerated; slower movements get none
private Vector2 m_MouseMove = Vector2.zero; //input
private List<Vector2> m_MouseSmoothBuffer = new List<Vector2>(); //list of mouse movements per frame
private Vector3 m_LocalPosition = new Vector3(0.0f, 0.75f, 0.1f); //local position the camera starts at
public float RenderingFieldOfView = 60.0f; //field of view NOTE: Unity's default (and the real camera's) is 60. In games, this usually goes up into the 80s or 90s
public float RenderingZoomDamping = 0.5f;
public Vector3 PositionOffset = new Vector3(0.0f, 180f, 0f); //distance from ground its rotating points around.
public float PositionGroundLimit = -1.0f; //lowest y the position spring may reach
public float PositionSpringStiffness = 0.01f; //the magnitude of what the camera's position is to change
public float PositionSpringDamping = 0.25f; //the speed at which the camera's position changes
public float PositionSpring2Stiffness = 0.95f;public float PositionSpring2Damping = 0.25f; // for stomping/bomb hits / enemies
public float PositionKneeling = 0.025f; //how far a fall impact pushes the camera down
public Vector2 RotationPitchLimit = new Vector2(-90.0f, 90.0f); //how high and low it should look
public Vector2 RotationYawLimit = new Vector2(-360.0f, 360.0f); //how far left and right it should be able to turn
public float RotationSpringStiffness = 0.01f;//the magnitude of what the camera's rotation is to change
public float RotationSpringDamping = 0.25f;//the speed at which the camera's rotation changes
public float RotationKneeling = 0.025f; //how far a fall impact rolls the camera
public float RotationStrafeRoll = 0.01f; //the affect of moving sideways on the camera's roll
private Vector2 m_InitialRotation = Vector2.zero; //used when camera's angles are set in SetAngle.
public Vector3 ShakeAmplitude = new Vector3(10.0f, 10.0f, 0.0f); //the random increments to the camera angles when ShakeSpeed is above 0
private Vector3 m_Shake = Vector3.zero; //what value should be taken away/added to the camera's angles to complete the random wobbling
public Vector4 BobRate = new Vector4(0.0f, 0.0f, 0.0f, 0.0f); //the speed at which the camera is to bob left/right, up/down, forward and roll
public Vector4 BobAmplitude = new Vector4(0.0f, 0.0f, 0.0f, 0.0f); //how far the camera is to bob left/right, up/down, forward and roll
public float BobMaxInputVelocity = 1000f; //the maximum velocity the character can move to bob
public float BobStepThreshold = 10.0f;// bob threshold to play footstep
private Vector2 m_EarthQuakeMagnitude = Vector2.zero; //tremor power of earthquake in position X and Y
private List<GameObject> m_Weapons = new List<GameObject>();

    #region helper classes

    public class WeaponComparer : System.Collections.IComparer
    {

        public WeaponComparer()
        {
            // intentionally left blank
        }
        int System.Collections.IComparer.Compare(object x, object y)
        {
            return new System.Collections.CaseInsensitiveComparer().Compare(((GameObject)x).name, ((GameObject)y).name);
        }
    }
    public delegate void BobStepDelegate();
    #endregion
    public int CurrentWeaponID { get { return m_CurrentWeaponID; } }
    public vp_FPSWeapon CurrentWeapon { get { return m_CurrentWeapon; } }
    public vp_FPSShooter CurrentShooter { get { return m_CurrentShooter; } }
    public int WeaponCount { get { return m_Weapons.Count; } }
    public AudioListener AudioListener { get { return m_AudioListener; } }

    private void Awake()// fil in varibles
    {
        // Requires a parent object holding the CharacterController and FPP.
        GameObject player = this.transform.parent.gameObject;
        this.Controller = player.GetComponent<CharacterController>();
        FPPC = player.GetComponent<FPP>(); //HDFPS
        this.transform.localPosition = this.m_LocalPosition; 
        // Stored as (yaw, pitch), swapped from euler order. LateUpdate adds the yaw and subtracts
        // the pitch.
        this.m_InitialRotation = new Vector2(transform.eulerAngles.y, this.transform.eulerAngles.x);//keeps the camera pitch at where it was when the level and script loaded



        camera.cullingMask &= ~((1 << Layers.Player) | (1 << Layers.Weapon)); //hide the player and weapon layers from this camera

        // find weapons
        foreach (vp_FPSWeapon weapon in this.GetComponentsInChildren<vp_FPSWeapon>())
        {
            this.m_Weapons.Insert(m_Weapons.Count, weapon.gameObject);
            weapon.gameObject.SetActive(false);
        }
        System.Collections.IComparer WeaponCompareObject = new WeaponComparer();
        // Case-insensitive name order defines the weapon numbering used by SetWeapon, so "Pistol"
        // sorts before "rifle".
        this.m_Weapons.Sort(WeaponCompareObject.Compare);

        //load springs
        this.m_PositionSpring = new vp_Spring(base.gameObject.transform, vp_Spring.TransformType.Position);
        this.m_PositionSpring.MinVelocity = 0.0001f;
        this.m_PositionSpring.RestState = this.PositionOffset;

        this.m_PositionSpring2 = new vp_Spring(base.gameObject.transform, vp_Spring.TransformType.PositionAdditive);
        this.m_PositionSpring2.MinVelocity = 0.00001f;

        this.m_RotationSpring = new vp_Spring(base.gameObject.transform, vp_Spring.TransformType.RotationAdditive);
        this.m_RotationSpring.MinVelocity = 0.00001f;

        // The weapon is set before RefreshSettings so that refresh also reaches the weapon. The
        // springs must exist first, since RefreshSettings writes to them.
        if (m_Weapons.Count > 0){ this.SetWeapon(1); }

        this.RefreshSettings();

        //get audio listener
        this.m_AudioListener = base.gameObject.GetComponent<AudioListener>();
    }

    private void Update() //update frame delta and mouse look
    {
        // Frame time expressed in 60 fps frames: 1.0 at 60 fps, 2.0 at 30 fps. The smoothing and
        // acceleration maths divide by it.
        this.m_Delta = Time.deltaTime * 60.0f;
        this.UpdateMouseLook();
    }

    private void LateUpdate() //apply rotations and positions
    {
        //apply modifications to camera
        Quaternion playerYaw = Quaternion.AngleAxis(this.m_Yaw + this.m_InitialRotation.x, Vector3.up);
        // The body only yaws; pitch is applied to the camera alone below.
        Quaternion playerPitch = Quaternion.AngleAxis(0.0f, Vector3.left);

        // The rotations are applied only when no quaternion component is NaN; otherwise the
        // previous rotations stay.
        if (!float.IsNaN(playerYaw.x) && !float.IsNaN(playerYaw.y) && !float.IsNaN(playerYaw.z) && !float.IsNaN(playerYaw.w) && !float.IsNaN(playerPitch.x) && !float.IsNaN(playerPitch.y) && !float.IsNaN(playerPitch.z) && !float.IsNaN(playerPitch.w))
        {
            this.gameObject.transform.parent.transform.rotation = playerYaw * playerPitch;

            playerPitch = Quaternion.AngleAxis(this.m_Pitch - this.m_InitialRotation.y, Vector3.left);
        
            // This sets an absolute world rotation, so only the z of the rotation spring is
            // layered on afterwards.
            this.gameObject.camera.transform.rotation = playerYaw * playerPitch;
            this.gameObject.camera.transform.localEulerAngles += new Vector3(0f, 0f, this.m_RotationSpring.State.z);
        }
    }

    private void FixedUpdate() // update springs
    {
        if (this.m_FinalZoomTime > Time.time){
            this.UpdateZoom();}

        this.UpdateForces();

        this.m_PositionSpring.FixedUpdate();
        this.m_PositionSpring2.FixedUpdate();
        this.m_RotationSpring.FixedUpdate();

        this.UpdateShakes();
    }

    private void UpdateForces()
    {
        this.DetectFallingImpact();

        this.DoSwaying(this.Controller.velocity);

        if (Controller.isGrounded)
        {
            this.DoBob(Controller.velocity.sqrMagnitude);
        }
        else
        {
            this.DoBob(0.0f);
        }

        this.UpdateEarthQuake();
    }

    private void DetectFallingImpact() {
        if (Controller.velocity.y < m_HighestFallSpeed){this.m_HighestFallSpeed = Controller.velocity.y;}

        // This also fires on the first grounded frame after start, because m_WasGroundedLastFrame
        // begins false.
        if (Controller.isGrounded && !this.m_WasGroundedLastFrame)
        {
            // Uses the fastest downward speed seen since the last landing, scaled by frame time.
            // Falling at -10 at 60 fps gives an impact of 10.
            this.ApplyFallImpact(Mathf.Abs((this.m_HighestFallSpeed * (Time.smoothDeltaTime * 60.0f))));
            this.m_HighestFallSpeed = 0.0f;
            // With RequireReceiver, Unity logs an error if nothing on this object or its children
            // handles ActingHit.
            this.gameObject.BroadcastMessage("ActingHit", SendMessageOptions.RequireReceiver);
        }
        this.m_WasGroundedLastFrame = Controller.isGrounded;
    }

    public void ApplyFallImpact(float impact) {
        float position = impact * this.PositionKneeling;
        float rotation = impact * this.RotationKneeling;

        // With the default kneeling of 0.025, an impact of 10 gives 0.25, which becomes 0.156
        // after one SmoothStep.
        position = Mathf.SmoothStep(0.0f, 1.0f, position);
        position = Mathf.Clamp01(position);

        // Rotation is eased twice, so small impacts roll far less than they dip. 0.25 becomes
        // 0.156, then about 0.066.
        rotation = Mathf.SmoothStep(0.0f, 1.0f, rotation);
        rotation = Mathf.SmoothStep(0.0f, 1.0f, rotation);
        rotation = Mathf.Clamp01(rotation);

        if (this.m_PositionSpring != null){ //only do this if the camera can move
            this.m_PositionSpring.AddForce(new Vector3(0.0f, -position, 0.0f));
        }
        if (this.m_RotationSpring != null){//only rotate this if the camera can rotate
            // A coin flip picks the roll direction; the magnitude is doubled.
            float rotationDegrees = UnityEngine.Random.value > 0.5f ? rotation * 2.0f : -(rotation * 2.0f);
            this.m_RotationSpring.AddForce(new Vector3(0.0f, 0.0f, rotationDegrees));
        }

        if (this.m_CurrentWeapon != null) //kneel if we have a weapon available
        {
            // The weapon receives the position value, not the rotation value.
            this.m_CurrentWeapon.ApplyFallImpact(position);
        }
    }

    public void AddForce(Vector3 force) //to be applied to the position spring (ex: floor shifts when you fall)
    {
        this.m_PositionSpring.AddForce(force);
    }

    public void AddForce(float x, float y, float z)//to be applied to the position spring
    {
        this.AddForce(new Vector3(x, y, z));
    }

    public void AddForce2(Vector3 force) //exclusively for stomps and bombs
    {
        this.m_PositionSpring2.AddForce(force);
    }

    public void AddForce2(float x, float y, float z)
    {
        this.AddForce2(new Vector3(x, y, z));
    }

    public void AddRollForce(float force) // used for rotation maths
    {
        this.m_RotationSpring.AddForce(new Vector3(0.0f, 0.0f, force));
    }

    private void UpdateMouseLook()
    {
        //HDFPS
        //if the player can't look around in the unity way, stop doing any of it.
        //with time stopped the frame delta is 0, and the smoothing below divides by it.
        if (!this.FPPC.Active || this.m_Delta == 0.0f) {
            return;
        }

        //get input
        this.m_MouseMove.x = cInput.GetAxisRaw("Horizontal Look");
        this.m_MouseMove.y = cInput.GetAxisRaw("Vertical Look");
        

        // Clamped each frame so inspector or preset values outside 1..20 and 0..1 are corrected
        // before use.
        this.MouseSmoothSteps = Mathf.Clamp(this.MouseSmoothSteps, 1, 20);
        this.MouseSmoothWeight = Mathf.Clamp01(this.MouseSmoothWeight);

        //data cleanup
        while (m_MouseSmoothBuffer.Count > this.MouseSmoothSteps)
        {
            m_MouseSmoothBuffer.RemoveAt(0);
        }

        //store mouse movement to average
        m_MouseSmoothBuffer.Add(m_MouseMove);

        //average the mouse movement
        float diminishingFactor = 1;
        Vector2 mouseMove = Vector2.zero;
        float divider = 0;
        for (int i = m_MouseSmoothBuffer.Count - 1; i > 0; i--)
        {
            mouseMove += m_MouseSmoothBuffer[i] * diminishingFactor;
            divider += diminishingFactor;
            // Each older sample is weighted by MouseSmoothWeight / m_Delta times the one after it.
            // With weight 0.5 at 60 fps the newest samples count 1, 0.5, 0.25 and so on, so recent
            // input dominates; at lower frame rates m_Delta grows and older samples fade faster.
            diminishingFactor *= MouseSmoothWeight / m_Delta;
        }
        // With a single buffered sample the loop adds no weight, so divider is raised to 1 to keep
        // the division defined.
        divider = Mathf.Max(1, divider);

        Vector2 finalMouseMove = mouseMove / divider;



        //if we're using mouse acceleration, the speed of the smoothed mouse movement adds to the sensitivity.
        float speedAcceleration = 0.0f;
        if (this.MouseAcceleration){
            float speed = Mathf.Abs(finalMouseMove.x);
            float moveY = Mathf.Abs(finalMouseMove.y);

            speedAcceleration = Mathf.Sqrt(speed*speed + moveY*moveY) / m_Delta;
            // Speeds at or below the threshold add nothing; with threshold 0.4, a speed of 0.3
            // gets no acceleration.
            speedAcceleration = speedAcceleration <= this.MouseAccelerationThreshold ? 0.0f : speedAcceleration;
        }

        //add the acceleration as extra force to the mouse movement. The faster/farther the mouse moves, the faster the camera spins.
        this.m_Yaw += finalMouseMove.x * (this.MouseSensitivity.x + speedAcceleration);
        this.m_Pitch += finalMouseMove.y * (this.MouseSensitivity.y + speedAcceleration);

        //if player spin rotation is too fast, fix the problem.
        this.m_Yaw = this.m_Yaw < -360.0f ? this.m_Yaw += 360.0f : this.m_Yaw;
        this.m_Yaw = this.m_Yaw > 360.0f ? this.m_Yaw -= 360.0f : this.m_Yaw;
        this.m_Yaw = Mathf.Clamp(this.m_Yaw, RotationYawLimit.x, RotationYawLimit.y);

        this.m_Pitch = this.m_Pitch < -360.0f ? this.m_Pitch += 360.0f : this.m_Pitch;
        this.m_Pitch = this.m_Pitch > 360.0f ? this.m_Pitch -= 360.0f : this.m_Pitch;
        this.m_Pitch = Mathf.Clamp(this.m_Pitch, RotationPitchLimit.x, RotationPitchLimit.y);
    }

    private void UpdateZoom()
    {
        // Keeps the divisor in the factor below from being zero.
        this.RenderingZoomDamping = Mathf.Max(this.RenderingZoomDamping, 0.01f);
        // Zoom() sets the end time to now + damping, so factor runs from 0 to 1 across the zoom.
        // For example, damping 0.5 with 0.25 s left gives 0.5. SmoothStep starts from the current
        // field of view each step, so the ease is applied to an already-moving value.
        float factor = 1.0f - ((this.m_FinalZoomTime - Time.time) / this.RenderingZoomDamping);
        base.gameObject.camera.fieldOfView = Mathf.SmoothStep(base.gameObject.camera.fieldOfView, this.RenderingFieldOfView, factor);
    }

    public void Zoom()
    {
        this.m_FinalZoomTime = Time.time + this.RenderingZoomDamping;
    }

    public void SnapZoom() //for when the weapon is changed and you want the display fov to be warped instantly
    {
        base.gameObject.camera.fieldOfView = this.RenderingFieldOfView;
    }

    private void UpdateShakes()
    {
        //if there's no wobbling going on; exit.
        if(ShakeSpeed == 0.0f){return;}

        //take old shakes away from our view
        this.m_Yaw -= this.m_Shake.x;
        this.m_Pitch -= this.m_Shake.y;

        //create new shakes (figures out a smooth fluctuation based on the speed and how much this camera will possibly shake)
        this.m_Shake = Vector3.Scale(vp_SmoothRandom.GetVector3Centered(ShakeSpeed), ShakeAmplitude);

        //apply new shakes
        this.m_Yaw += this.m_Shake.x;
        this.m_Pitch += this.m_Shake.y;

        //apply shakes to a Z axis rotation (makes camera roll along with the shake)
        this.m_RotationSpring.AddForce(0.0f, 0.0f, this.m_Shake.z);

    }

    private void DoBob(float speed)
    {
        //get out if there's no bob going on.
        if (this.BobAmplitude == Vector4.zero || this.BobRate == Vector4.zero)
        {
            return;
        }

        //cap the movement speed of our pitched camera bouncing
        speed = Mathf.Min(speed, this.BobMaxInputVelocity);
        // Speed here is the squared velocity passed from UpdateForces, capped and rounded to three
        // decimals, for example 12.34567 becomes 12.346.
        speed = (Mathf.Round(speed * 1000f))/ 1000f;



        //[x] is left/right; [y] is up/down; [z] is forward; [w] is roll

        float upBobAmount = speed * (-BobAmplitude.y * 0.0001f);
        // Rate times 10 is the angular speed, in radians per second of Time.time. With amplitude y
        // of 1 and speed 25, the amount is -0.0025.
        float upBob = Mathf.Cos(Time.time * (BobRate.y * 10)) * upBobAmount;

        float leftRightBobAmount = speed * (BobAmplitude.x * 0.0001f);
        float leftRightBob = Mathf.Cos(Time.time * (BobRate.x * 10)) * leftRightBobAmount;

        float forwardBobAmount = speed * (BobAmplitude.z * 0.0001f);
        float forwardBob = Mathf.Cos(Time.time * (BobRate.z * 10)) * forwardBobAmount;

        float rollBobAmount = speed * (BobAmplitude.w * 0.0001f);
        float rollBob = Mathf.Cos(Time.time * (BobRate.w * 10)) * rollBobAmount;

        //apply movements
        this.m_PositionSpring.AddForce(new Vector3(leftRightBob, upBob, forwardBob));
        this.m_RotationSpring.AddForce(new Vector3(0.0f, 0.0f, rollBob));

        //detect steps
        this.DetectBobStep(speed, upBob);
    }

    private void DetectBobStep(float speed, float upBob)
    {
        //get out if no one's listening
        if (this.BobStepCallback == null)
        {
            return;
        }

        //get out if we're moving so slowly your little hearing aid doesn't even pick it up.
        if (speed < this.BobStepThreshold)
        {
            return;
        }

        //calculate whether or not we're bobbing the camera up [y] so we can find out where the player's feet are supposed to be
        bool isElevating = this.m_LastUpBob < upBob ? true : false;
        this.m_LastUpBob = upBob;

        //only play the step sound when the bob starts going up
        if (isElevating && !this.m_BobWasElevating)
        {
            this.BobStepCallback();
        }
        this.m_BobWasElevating = isElevating;
    }

    private void DoSwaying(Vector3 velocity)
    {
        //calculate sideways movements based on movement speed and direction
        Vector3 velocityChange = this.transform.InverseTransformDirection(velocity / 90.0f);

        this.AddRollForce(velocityChange.x * RotationStrafeRoll); //[x] is sideways
    }

    private void UpdateEarthQuake() 
    {
        //if there's no earthquake going on; exit.
        if (this.m_EarthQuakeTime <= 0.0f) { return; }

        //wind down the amount of time left for the earthquake
        this.m_EarthQuakeTime -= 0.0166f * (60.0f * Time.deltaTime);

        //if we're not grounded, get out; this effect doesn't affect players stuck in mid-air
        if (!this.Controller.isGrounded) { return; }

        //rotate our camera a bit for this effect
        Vector3 shake = Vector3.Scale(vp_SmoothRandom.GetVector3Centered(1.0f), new Vector3(this.m_EarthQuakeMagnitude.x, 0.0f, this.m_EarthQuakeMagnitude.x)) * Mathf.Min(this.m_EarthQuakeTime, 1.0f);

        float crouchAmount = 0.0f;

        //the occasional crouch to simulate the player shaking towards the ground.
        if (UnityEngine.Random.value < 0.3f)
        {
            crouchAmount = UnityEngine.Random.Range(0f, this.m_EarthQuakeMagnitude.y * 0.35f) * Mathf.Min(this.m_EarthQuakeTime, 1.0f);
            // Crouches push down when the spring is at or above rest and up when below, pulling
            // the camera back toward rest.
            if (this.m_PositionSpring.State.y >= this.m_PositionSpring.RestState.y)
            {
                crouchAmount = -crouchAmount;
            }
        }

        this.m_PositionSpring.AddForce(shake);
        if (m_CurrentWeapon != null)
        {
            this.m_CurrentWeapon.AddForce(new Vector3(0.0f, 0.0f, -shake.z * 0.015f), new Vector3(crouchAmount * 2f, -shake.x, shake.x * 2f));
        }
        this.m_PositionSpring.AddForce(new Vector3(0.0f, crouchAmount, 0.0f));

    }

    public void DoEarthQuake(float x, float y, float duration)
    {
        this.m_EarthQuakeMagnitude = new Vector2(x, y);
        this.m_EarthQuakeTime = duration;
    }
    public void StopEarthQuake()
    {
        this.m_EarthQuakeTime = 0.0f;
    }

    /// <summary>
    /// like DoStomp, but additional unrealistic forces for an added more exaggurated blade
    /// </summary>
    /// <param name="force">the amount in which it's done (which is kept low, or else the camera who spin out of control. Said NOTE is above like 4)
    /// </param>
    public void DoBomb(float force)
    {
        this.AddForce2(new Vector3(1, -4, 1) * force);

            // The integer overload of Range is used, giving 2 to 6.
            float roll = UnityEngine.Random.Range(2, 7); 
                if (UnityEngine.Random.value > 0.5f)
                {
                    roll = -roll;
                }
        this.AddRollForce(roll * force);

        // A bomb also starts a one-second earthquake, replacing any running one.
        this.DoEarthQuake(force, force, 1.0f);

        try
        {
            CurrentWeapon.AddForce(new Vector3(0, 0, 0), new Vector3(-0.3f, 0.1f, 0.5f) * force);
        }
        catch
        {
        }
    }

    /// <summary>
    /// small thrust downwards on the camera and the weapon
    /// </summary>
    /// <param name="force">the strength in which the stomp is done on the camera.
    /// </param>
    public void DoStomp(float force)
    {
        this.AddForce2(new Vector3(0.0f, -1.0f, 0.0f) * force); //downward Position

        if (CurrentWeapon != null)
        {
            CurrentWeapon.AddForce(new Vector3(0, 0, 0), new Vector3(-0.25f, 0.0f, 0.0f) * force); //downward Rotation
        }
    }

    public void RefreshSettings() //applies the info from the preset/inspector to the camera
    {
        //but only if it's playing
        if (!Application.isPlaying) { return; }

        //position settings
        this.m_PositionSpring.Stiffness = new Vector3(this.PositionSpringStiffness, this.PositionSpringStiffness, this.PositionSpringStiffness); //like nuclear throttle
        // Stored as 1 minus the setting, so 0.25 becomes 0.75 on each axis.
        this.m_PositionSpring.Damping = Vector3.one - new Vector3(this.PositionSpringDamping, this.PositionSpringDamping, this.PositionSpringDamping); //how fast the camera is allowed to go

        this.m_PositionSpring2.Stiffness = new Vector3(this.PositionSpring2Stiffness, this.PositionSpring2Stiffness, this.PositionSpring2Stiffness);
        this.m_PositionSpring2.Damping = Vector3.one - new Vector3(this.PositionSpring2Damping, this.PositionSpring2Damping, this.PositionSpring2Damping);

        //rotation settings
        this.m_RotationSpring.Stiffness = new Vector3(this.RotationSpringStiffness, this.RotationSpringStiffness, this.RotationSpringStiffness); //like nuclear throttle
        this.m_RotationSpring.Damping = Vector3.one - new Vector3(this.RotationSpringDamping, this.RotationSpringDamping, this.RotationSpringDamping); //how fast the camera is allowed to go

        this.m_PositionSpring.MinState.y = this.PositionGroundLimit;

        this.m_PositionSpring.RestState = this.PositionOffset;

        //clears the footstep callback and restarts the zoom
        this.BobStepCallback = null;
        // Restarts the ease toward RenderingFieldOfView over RenderingZoomDamping seconds.
        this.Zoom();

        if (this.CurrentWeapon != null)
        {
            this.CurrentWeapon.RefreshSettings();
        }
     
    }

    /// <summary>
    /// sets the camera's yaw and pitch, clearing the initial rotation.
    /// </summary>
    /// <param name="yaw">horizontal rotation to make the player</param>
    /// <param name="pitch">vertical rotation the make the player</param>
    public void SetAngle(float yaw, float pitch)
    {
        // Clearing the initial offset makes yaw and pitch absolute from here on.
        this.m_InitialRotation = Vector3.zero;
        this.m_Yaw = yaw;
        // Stored negated because LateUpdate turns pitch around Vector3.left.
        this.m_Pitch = -pitch;
    }

    /// <summary>
    /// forces the camera to quit all this camera wobbling and equal out to 0, 
    /// </summary>
    public void SnapSprings()
    {
        if (this.m_PositionSpring != null)
        {
            // Only the first position spring and the rotation spring are reset; m_PositionSpring2
            // keeps its state.
            this.m_PositionSpring.RestState = this.PositionOffset;
            this.m_PositionSpring.State = this.PositionOffset;
            this.m_PositionSpring.Stop();
        }
        if (this.m_RotationSpring != null)
        {
            this.m_RotationSpring.RestState = Vector3.zero;
            this.m_RotationSpring.State = Vector3.zero;
            this.m_RotationSpring.Stop();
        }
    }

    /// <summary>
    /// does what SnapSprings does, but without forcing the camera to do anything.
    /// </summary>
    public void StopSprings()
    {
        if (this.m_PositionSpring != null)
        {
            this.m_PositionSpring.Stop();
        }
        if (this.m_PositionSpring2 != null)
        {
            this.m_PositionSpring2.Stop();
        }
        if (this.m_RotationSpring != null)
        {
            this.m_RotationSpring.Stop();
        }
    }

    /// <summary>
    /// changes to the desired weapon based off of int i.
    /// </summary>
    /// <param name="i">the weapon you want to use (starting with 1; 0 deactivates all weapons)
    /// </param>
    public void SetWeapon(int i)
    {
        //couldn't find weapon
        if (this.m_Weapons.Count < 1)
        {
            Debug.LogError("Error: Tried to set weapon with an empty weapon list.");
            return;
        }
        // Valid range is 0..Count; 0 deactivates everything and selects no weapon.
        if (i < 0 || i > this.m_Weapons.Count)
        {
            Debug.LogError("Error: Weapon list does not have a weapon with index: " + i);
            return;
        }

        //deactivate all children of the camera
        foreach (Transform oldWeapon in this.transform)
        {
            oldWeapon.gameObject.SetActive(false);
        }

        //set the new weapon id
        this.m_CurrentWeaponID = i;



        //give the camera our new weapon; inner code will happen if it has a weapon
        if (this.m_CurrentWeaponID > 0)
        {
            //first, activate our new weapon's holder and the weapon itself. Second, gather its weapon and shooter components.
            m_Weapons[m_CurrentWeaponID - 1].transform.parent.gameObject.SetActive(true);
            m_Weapons[m_CurrentWeaponID - 1].SetActive(true);
            this.m_CurrentWeapon = (vp_FPSWeapon)m_Weapons[m_CurrentWeaponID - 1].GetComponentInChildren(typeof(vp_FPSWeapon));
            this.m_CurrentShooter = (vp_FPSShooter)m_Weapons[m_CurrentWeaponID - 1].GetComponentInChildren(typeof(vp_FPSShooter));


            //then activate the weapon camera and muzzle flash.
            if (this.m_CurrentWeapon != null)
            {
                if (this.m_CurrentWeapon.WeaponCamera != null)
                {
                    this.m_CurrentWeapon.WeaponCamera.SetActive(true);
                }
                if (this.m_CurrentShooter != null && this.m_CurrentShooter.MuzzleFlash != null)
                {
                    this.m_CurrentShooter.MuzzleFlash.SetActive(true);
                }
                this.m_CurrentWeapon.SetPivotVisible(false);
            }
        }

    }


    /// <summary>
    /// sets the layer of the current weapon object and its children.
    /// </summary>
    /// <param name="layer">sets the layer of the current weapon, starting with 0.
    /// </param>
    public void SetWeaponLayer(int layer)
    {
        //get out if the weapon doesn't exist.
        if (this.m_CurrentWeaponID < 1 || this.m_CurrentWeaponID > this.m_Weapons.Count)
        {
            return;
        }
        vp_Layer.Set(this.m_Weapons[this.m_CurrentWeaponID - 1], layer, true);
    }

    //loads a preset from Resources and applies it to the camera
    public void Load(string path)
    {
        vp_ComponentPreset.LoadFromResources(this, path);
        // Pushes the loaded values into the springs and the current weapon.
        this.RefreshSettings();
    }
    public void Load(int weapon, string path)
    {
        // The weapon is switched first so the RefreshSettings inside Load also refreshes the new
        // weapon.
        this.SetWeapon(weapon);
        this.Load(path);
    }

} //vp_FPSCamera.cs
#endregion
