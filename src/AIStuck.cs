/*
 * Every three seconds, checks whether the car has moved under two units since the last check and,
 * if so, puts it just above the waypoint tracker's target with its motion cleared.
 */
using UnityEngine;

public class AIStuck : MonoBehaviour
{
    public Transform wayPoints;
    float checkTimer;
    Vector3 lastPos;

	void Start ()
    {
        // Only the Transform reference is kept, so later resets use wherever that target is at the
        // time.
        wayPoints = GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().target;
        checkTimer = 3;
	}

    private void Update()
    {
        checkTimer -= Time.deltaTime;
        if (checkTimer <= 0)
        {
            checkTimer = 3;
            if (Vector3.Distance(lastPos, transform.position) < 2)
            {
                ResetCarPosition();
            }
            // lastPos starts at the origin, so the first check measures from world zero.
            lastPos = transform.position;
        }

    }

    public void ResetCarPosition()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        transform.position = wayPoints.position + Vector3.up;
        GetComponent<UnityStandardAssets.Utility.ObjectResetter>().DelayedReset(0.1f);
    }
}
