// Stand-in for the Realistic Car Controller's AI waypoint list: the path the AI cars drive.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
}
