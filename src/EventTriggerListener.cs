/*
 * Passes pointer down and up on its object to optional callbacks, each called with that object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands pointer down and up on its object to onDown and onUp.
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    /// <summary>
    /// Returns the object's existing listener or adds one, so repeated calls on one object share a
    /// single listener and its callbacks.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // With no callback set, the press is ignored.
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
}
