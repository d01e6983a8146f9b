// Stand-in for the Realistic Car Controller's AI script: drives its car along its waypoints within
// maximumSpeed while enabled, and keeps the car's progress along the level's rank waypoints for the
// race: the next and end rank waypoint, the lap, the rank among the cars (forward and backward tracks),
// the track direction at the car, and RestPos, which puts a car back onto the track.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AICarController : MonoBehaviour
{
    public RCC_AIWaypointsContainer waypointsContainer;
    public float maximumSpeed = 100f;
    public float nextWaypointPassRadius = 12f;

    [HideInInspector] public RCC_CarControllerV3 carController;
    [HideInInspector] public int nextWaypoint;
    [HideInInspector] public int rank;
    [HideInInspector] public int lap;
    [HideInInspector] public int currentRankWaypoint;
    [HideInInspector] public int nextRankWaypoint;
    [HideInInspector] public int startRankWaypoint;
    [HideInInspector] public int endRankWaypoint;
    [HideInInspector] public Vector3 currentDir = Vector3.forward;

    private RankWaypointsContainer rankWay;
    private int step = 1;
    private float disToNext;

    void Awake()
    {
        carController = GetComponent<RCC_CarControllerV3>();
    }

    /// <summary>
    /// The race's rank waypoints: the direction they are run in, the waypoint at the finish line
    /// (passing it completes a lap), the first waypoint to reach, how many have been passed, and the lap
    /// to start from.
    /// </summary>
    public void SetRankWayPoint(RankWaypointsContainer container, bool isForward, int startRank, int endRank, int nextRank, int currentRank, int lapOutStart)
    {
        rankWay = container;
        step = isForward ? 1 : -1;
        startRankWaypoint = startRank;
        endRankWaypoint = endRank;
        nextRankWaypoint = nextRank;
        currentRankWaypoint = currentRank;
        lap = lapOutStart;
        nextWaypoint = nextRank;
        Progress();
    }

    static int Wrap(int i, int n)
    {
        return ((i % n) + n) % n;
    }

    /// <summary>The last rank waypoint passed and the next one: the stretch the car is on.</summary>
    void Stretch(out Vector3 a, out Vector3 b)
    {
        a = rankWay.waypoints[Wrap(nextRankWaypoint - step, rankWay.waypoints.Count)].position;
        b = rankWay.waypoints[nextRankWaypoint].position;
    }

    /// <summary>
    /// Counts the rank waypoints the car has passed: one is passed when the car's place along the
    /// stretch that leads to it reaches it.
    /// </summary>
    void Progress()
    {
        if (rankWay == null || rankWay.waypoints.Count < 2)
            return;
        for (int guard = 0; guard < rankWay.waypoints.Count; guard++)
        {
            Vector3 a, b;
            Stretch(out a, out b);
            Vector3 stretch = Flat(b - a);
            currentDir = stretch.normalized;
            disToNext = Flat(b - transform.position).magnitude;
            if (Vector3.Dot(Flat(transform.position - a), stretch) < stretch.sqrMagnitude)
                return;
            currentRankWaypoint++;
            if (nextRankWaypoint == endRankWaypoint)
                lap++;
            nextRankWaypoint = Wrap(nextRankWaypoint + step, rankWay.waypoints.Count);
        }
    }

    static Vector3 Flat(Vector3 v)
    {
        v.y = 0;
        return v;
    }

    public void CalculateForwardDis()
    {
        Progress();
    }

    public void CalculateBackDis()
    {
        Progress();
    }

    /// <summary>
    /// 1 for the car that has passed the most rank waypoints; between equals, the one nearer its next.
    /// </summary>
    public void CalculateRankForward(List<RCC_AICarController> cars)
    {
        rank = 1;
        foreach (RCC_AICarController other in cars)
        {
            if (other == this || other == null)
                continue;
            if (other.currentRankWaypoint > currentRankWaypoint || (other.currentRankWaypoint == currentRankWaypoint && other.disToNext < disToNext))
                rank++;
        }
    }

    public void CalculateRankBack(List<RCC_AICarController> cars)
    {
        CalculateRankForward(cars);
    }

    /// <summary>The track's height under a point, from the stretch of rank waypoints the car is on.</summary>
    public float GroundHeight(Vector3 position)
    {
        if (rankWay == null || rankWay.waypoints.Count < 2)
            return float.NaN;
        Vector3 a, b;
        Stretch(out a, out b);
        Vector3 stretch = Flat(b - a);
        float t = Mathf.Clamp01(Vector3.Dot(Flat(position - a), stretch) / stretch.sqrMagnitude);
        return Mathf.Lerp(a.y, b.y, t);
    }

    /// <summary>Back onto the track at the last rank waypoint passed, facing the way of the race.</summary>
    public void RestPos()
    {
        if (rankWay == null || rankWay.waypoints.Count < 2)
            return;
        Vector3 a, b;
        Stretch(out a, out b);
        transform.position = a;
        transform.rotation = Quaternion.LookRotation(Flat(b - a));
        carController.ResetMotion();
        nextWaypoint = nextRankWaypoint;
    }

    void FixedUpdate()
    {
        if (carController == null || waypointsContainer == null || waypointsContainer.waypoints.Count == 0)
            return;
        List<Transform> points = waypointsContainer.waypoints;
        int n = points.Count;
        nextWaypoint = Wrap(nextWaypoint, n);
        Vector3 to = Flat(points[nextWaypoint].position - transform.position);
        if (to.magnitude < nextWaypointPassRadius)
        {
            nextWaypoint = Wrap(nextWaypoint + step, n);
            to = Flat(points[nextWaypoint].position - transform.position);
        }
        Vector3 f = Flat(transform.forward);
        float angle = Mathf.Atan2(f.z * to.x - f.x * to.z, f.x * to.x + f.z * to.z) * Mathf.Rad2Deg;
        carController.steerInput = Mathf.Clamp(angle / 30f, -1, 1);
        carController.gasInput = carController.CurrentSpeed < maximumSpeed ? 1 : 0;
        carController.brakeInput = 0;
    }
}
