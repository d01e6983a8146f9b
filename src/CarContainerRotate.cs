using UnityEngine;

/// <summary>
/// Turns the stand about its own up axis. Speed is in degrees per second, so a speed of 30 makes a
/// full turn in 12 seconds.
/// </summary>
public class CarContainerRotate : MonoBehaviour {
	public float speed;
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.up * Time.deltaTime*speed);
	}
}
