/*
 * Stores each frame's real elapsed time, unaffected by time scale, in static DeltaTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeWJ : MonoBehaviour
{

    public float lastTime;
    public static float DeltaTime;

    void Update()
    {

        DeltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
    }


}
