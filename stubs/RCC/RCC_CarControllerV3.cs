// Stand-in for the Realistic Car Controller's car script: a simple car model on the ground.
// Gas, brake and reverse along the heading, a top speed (km/h), steering as a turning circle that
// tightens with the input (15 m at full lock), a drift mode that turns harder and bleeds speed,
// and the car's height over the track: the car leaves the ground over a crest and falls back.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public WheelCollider FrontLeftWheelCollider;
    public WheelCollider FrontRightWheelCollider;
    public WheelCollider RearLeftWheelCollider;
    public WheelCollider RearRightWheelCollider;
    public AudioSource NOSSound;
    public AudioSource engineSoundOn;
    public GameObject Flame1;
    public GameObject Flame2;

    public float maxspeed = 220f;
    public float engineTorque = 2500f;
    public float brakeTorque = 2500f;
    public float maxEngineRPM = 7000f;
    public float minimumTurningRadius = 15f;

    [HideInInspector] public Rigidbody rigid;
    [HideInInspector] public float gasInput;
    [HideInInspector] public float brakeInput;
    [HideInInspector] public float steerInput;
    [HideInInspector] public float handbrakeInput;
    [HideInInspector] public int direction = 1;
    [HideInInspector] public bool AIController;
    [HideInInspector] public bool driftingNow;

    private bool driftMode;
    private float speed;
    private float verticalSpeed;
    private bool grounded = true;
    private RCC_AICarController track;

    /// <summary>Speed in km/h, whichever way the car rolls.</summary>
    public float CurrentSpeed
    {
        get { return speed * 3.6f; }
    }

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        track = GetComponent<RCC_AICarController>();
    }

    public void SetDrift()
    {
        driftMode = true;
    }

    public void SetRacing()
    {
        driftMode = false;
    }

    internal void ResetMotion()
    {
        speed = 0;
        verticalSpeed = 0;
        direction = 1;
    }

    /// <summary>
    /// The real controller drives the car through wheel colliders and its Rigidbody. This stub
    /// moves the transform itself each step and never touches the Rigidbody's velocity. It only
    /// skips a step while the Rigidbody is kinematic.
    /// </summary>
    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        if (dt <= 0 || (rigid != null && rigid.isKinematic))
            return;

        float top = maxspeed / 3.6f;
        if (direction == 1)
        {
            if (speed > top)
                speed = Mathf.MoveTowards(speed, top, 3f * dt);
            else
                speed = Mathf.Min(top, speed + gasInput * engineTorque / 1000f * dt);
            speed -= (brakeInput * brakeTorque / 500f + (driftingNow ? 2f : 0.3f)) * dt;
            if (speed <= 0.1f && brakeInput > 0.1f && gasInput < 0.1f)
                direction = -1;
        }
        else
        {
            speed += (brakeInput * engineTorque / 2000f - gasInput * brakeTorque / 500f - 0.3f) * dt;
            speed = Mathf.Min(speed, 30f / 3.6f);
            if (speed <= 0.1f && gasInput > 0.1f)
                direction = 1;
        }
        speed = Mathf.Max(0, speed);

        float distance = speed * dt * direction;
        float curvature = Mathf.Clamp(steerInput, -1, 1) / minimumTurningRadius * (driftMode ? 1.25f : 1f);
        transform.Rotate(Vector3.up, curvature * distance * Mathf.Rad2Deg);
        Vector3 heading = transform.forward;
        heading.y = 0;
        Vector3 position = transform.position + heading.normalized * distance;

        float ground = track != null ? track.GroundHeight(position) : float.NaN;
        if (float.IsNaN(ground))
            ground = position.y;
        if (position.y <= ground + 0.01f)
        {
            verticalSpeed = (ground - position.y) / dt;
            position.y = ground;
            grounded = true;
        }
        else
        {
            verticalSpeed -= 9.81f * dt;
            position.y = Mathf.Max(ground, position.y + verticalSpeed * dt);
            grounded = position.y <= ground;
            if (grounded)
                verticalSpeed = 0;
        }
        transform.position = position;

        driftingNow = driftMode && grounded && Mathf.Abs(steerInput) >= 0.05f && CurrentSpeed > 20f;
        foreach (WheelCollider w in new[] { FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider })
            if (w != null)
                w.isGrounded = grounded;
    }
}
