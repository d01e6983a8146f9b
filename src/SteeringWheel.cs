/*
 * Sideways drags add the pointer's movement in pixels to the angle, clamped to
 * ±maximumSteeringAngle; after release Update eases the angle back to zero, and every frame the
 * wheel's Z rotation shows the negated angle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen wheel turned by dragging sideways; it springs back to the centre when let go.
/// </summary>
public class SteeringWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float maximumSteeringAngle = 200f;
    public float wheelReleasedSpeed = 350f;

    private float wheelAngle;
    private bool wheelBeingHeld;

    /// <summary>
    /// Ranges from -1 to 1: an angle of 100 with the default maximum of 200 gives 0.5.
    /// </summary>
    public float GetClampedValue()
    {
        return wheelAngle / maximumSteeringAngle;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        wheelBeingHeld = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        wheelAngle = Mathf.Clamp(wheelAngle + eventData.delta.x, -maximumSteeringAngle, maximumSteeringAngle);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        wheelBeingHeld = false;
    }

    void Update()
    {
        if (!wheelBeingHeld)
        {
            // At the default 350 units per second, a full lock of 200 returns to centre in about
            // 0.57 seconds.
            wheelAngle = Mathf.MoveTowards(wheelAngle, 0, wheelReleasedSpeed * Time.deltaTime);
        }
        transform.localEulerAngles = new Vector3(0, 0, -wheelAngle);
    }
}
