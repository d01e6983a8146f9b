/*
 * Holds an ordered list of waypoint transforms and, in the editor, draws them as translucent cyan
 * spheres joined by red lines, skipping null entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankWaypointsContainer : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// The waypoints. Any waypoints added to this list will be included in path.
    /// </summary>
    public List<Transform> waypoints = new List<Transform>();

    void OnDrawGizmos()
    {
        for (int i = 0; i < waypoints.Count; i++)
        {
            if (waypoints[i] == null)
                continue;
            Gizmos.color = new Color(0f, 1f, 1f, .3f);
            Gizmos.DrawSphere(waypoints[i].transform.position, 1f);
            Gizmos.DrawWireSphere(waypoints[i].transform.position, 1f);

            // Draws the segment to the next waypoint. While at least two points remain after i, it
            // also draws the closing line from the last waypoint to the first. Both ends of the
            // segment must be non-null.
            if (i < waypoints.Count - 1 && waypoints[i] != null && waypoints[i + 1] != null && waypoints.Count > 0)
            {
                Gizmos.color = Color.red;

                if (i < waypoints.Count - 1)
                {
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                }

                if (i < waypoints.Count - 2)
                {
                    Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
                }
            }
        }
    }
}
