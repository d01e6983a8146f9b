/*
 * Turns mobile touch-control state or keyboard axes into steer, gas and brake values on an RCC car
 * controller each frame. SwitchController picks one of three mobile schemes (tilt, arrow buttons,
 * steering wheel) by showing its UI object and setting one flag. UI code sets left and right and
 * calls Brake. Brake toggles gas and brake flags that Update turns into gradual gas and brake
 * input, and braking while turning fast switches the car to drift mode instead.
 */
using UnityEngine;

public class InputSystem : MonoBehaviour
{
    public static InputSystem Instance;

    public InputType controllType;
    public RCC_CarControllerV3 carController;

    public Transform CameraTransform;
    // Input
    private float motorInput;
    private float steerInput;
    private int handBrake;
    private bool reversing;
    public SteeringWheel steeringWheel;

    public GameObject wControll;
    public GameObject aControll;
    public GameObject gControll;


    [HideInInspector]
    public bool left;
    [HideInInspector]
    public bool right;

    [Header("Accelerometer")]
    public float accelSensibility = 5.0f;
    private float accelSmooth=1.5f;
    private Vector3 curAc;
    private float GetAxisH;
    private Quaternion target;

    public bool accelInput;
    public bool arrowInput;
    public bool sWheelControl;
    public AnimationCurve ani;
    private bool gas;
    private bool brake;
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 0 selects tilt, 1 arrows and 2 the wheel; any other value changes no UI and leaves all three
    /// flags false, so mobile steering stops updating.
    /// </summary>
    public void SwitchController(int i)
    {
        sWheelControl = false;
        arrowInput = false;
        accelInput = false;
        if (i == 0)
        {
            wControll.SetActive(false);
            aControll.SetActive(false);
            gControll.SetActive(true);
            accelInput = true;
        }
        if (i == 1)
        {
            wControll.SetActive(false); 
            aControll.SetActive(true);
            gControll.SetActive(false);
            arrowInput = true;
        }
        if (i == 2)
        {
            wControll.SetActive(true);
            aControll.SetActive(false);
            gControll.SetActive(false);
            sWheelControl = true;
        }
    }


    void Start()
    {
        controllType = InputType.Mobile;
    }
    void Update()
    {

        if (controllType!= InputType.Keyboard)
        {
            if (accelInput)
            {
                // Raw tilt x is scaled by accelSmooth, which Brake raises from 1.5 to 2.5 while
                // drifting; the result is not clamped here.
                carController.steerInput = Input.acceleration.x * accelSmooth;
            }
            else if (arrowInput)
            {
                // Pressing a side clamps steer to that side's half, so switching from right to
                // left jumps straight to 0 before moving on.
                if (left)
                {
                    carController.steerInput -= Time.deltaTime * 1.2f;
                    carController.steerInput = Mathf.Clamp(carController.steerInput, -1, 0);
                }
                if (right)
                {
                    carController.steerInput += Time.deltaTime * 1.2f;
                    carController.steerInput = Mathf.Clamp(carController.steerInput, 0, 1);
                }
                if (!left&&!right)
                {
                    // With neither side held, steer eases toward 0 at a rate of 5 per second.
                    carController.steerInput = Mathf.Lerp(carController.steerInput, 0, Time.deltaTime * 5);
                }
            }
            else if (sWheelControl)
            {
                carController.steerInput =steeringWheel.GetClampedValue();
            }
            
            if (gas)
            {
                // Gas ramps at 3 per second, so from 0 it reaches the clamp of 1 in about a third
                // of a second.
                carController.gasInput += Time.deltaTime * 3f;
            }
            // Braking below speed 30 while direction is 1 ramps brake input at 5 per second and
            // cuts gas.
            if (brake&&carController.direction==1&&carController.CurrentSpeed<30)
            {
                carController.brakeInput += Time.deltaTime * 5f;
                gas = false;
                carController.gasInput = 0;
            }

            carController.gasInput = Mathf.Clamp01(carController.gasInput);

            carController.brakeInput = Mathf.Clamp01(carController.brakeInput);
        }
        else
        {
            carController.gasInput = Input.GetAxis("Vertical");
            carController.steerInput = Input.GetAxis("Horizontal");
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Brake(true);
            }
            if (Input.GetKeyUp(KeyCode.Space))
            {
                Brake(false);
            }
        }
    }

    public void Brake(bool state)
    {
        if (state)
        {
            brake = true;
            // Braking while steering at least 0.05 and going above speed 40 starts a drift. For
            // example, steer 0.3 at speed 50 drifts, while steer 0.3 at speed 35 sets full brake.
            if (Mathf.Abs(carController.steerInput)>=0.05f&&carController.CurrentSpeed>40f)
            {
                carController.SetDrift();
                accelSmooth = 2.5f;
            }
            else
            {
                carController.brakeInput = 1;
            }
        }
        else
        {
            // Release restores racing mode, clears brake and handbrake, and turns gas on, so the
            // car accelerates again without further input.
            carController.brakeInput = 0;
            carController.SetRacing();
            brake = false;
            gas = true;
            carController.handbrakeInput = 0;
            accelSmooth = 1.5f;
        }
    }

    /// <summary>
    /// In this guide variant, guideCanDift replaces the steer and speed test, and release resets
    /// accelSmooth to 2 instead of 1.5.
    /// </summary>
    public void Brake(bool state,bool guideCanDift)
    {
        if (state)
        {
            brake = true;
            if (guideCanDift)
            {
                carController.SetDrift();
                accelSmooth = 2.5f;
            }
            else
            {
                carController.brakeInput = 1;
            }
        }
        else
        {
            carController.brakeInput = 0;
            carController.SetRacing();
            brake = false;
            gas = true;
            carController.handbrakeInput = 0;
            accelSmooth =2f;
        }
    }
}
