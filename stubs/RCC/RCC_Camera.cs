// Stand-in for the Realistic Car Controller's camera script: follows the player's car from behind,
// from the driver's seat or from a wheel, and cycles those modes.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL }

    public static RCC_Camera Instance;

    public Camera cam;
    public CameraMode cameraMode;
    public float maximumFOV = 70f;
    public float speedf = 150f;

    [HideInInspector] public Transform playerCar;

    void Awake()
    {
        Instance = this;
    }

    public void GetPlayerCar()
    {
        Follow();
    }

    public void ChangeCamera()
    {
        cameraMode = (CameraMode)(((int)cameraMode + 1) % 3);
    }

    void LateUpdate()
    {
        Follow();
    }

    void Follow()
    {
        if (playerCar == null)
            return;
        Vector3 offset = cameraMode == CameraMode.TPS ? new Vector3(0, 2.5f, -6f) : (cameraMode == CameraMode.FPS ? new Vector3(0, 1.1f, 0.2f) : new Vector3(1.2f, 0.6f, 1.4f));
        transform.position = playerCar.position + playerCar.rotation * offset;
        transform.rotation = playerCar.rotation;
        if (cam != null)
            cam.fieldOfView = maximumFOV;
    }
}
