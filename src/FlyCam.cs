/*
 * Flies this object along the shared waypoint list that WaypointCam collects, looping back to the
 * first waypoint after the last. Each frame it turns toward the current waypoint, moves forward
 * along its own facing, and advances to the next once close enough.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
	public float rotateSpeed = 1.0f;

	public float moveSpeed = 10.0f;
	private int currentWaypoint  = 0;

	public float magnitudeMax = 10.0f;



	void Update()
	{
	if (WaypointCam.waypoints.Length > 0)
				{
			
			
						Vector3 relativePos = transform.InverseTransformPoint(new Vector3( WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z));
			
			
						Vector3 target1 = new Vector3( WaypointCam.waypoints [currentWaypoint].position.x,WaypointCam.waypoints [currentWaypoint].position.y,WaypointCam.waypoints [currentWaypoint].position.z);
								Quaternion rotOffset = Quaternion.LookRotation (target1 - transform.position);
						transform.rotation = Quaternion.Slerp (transform.rotation, rotOffset, Time.deltaTime * rotateSpeed);
			
			
			
						Vector3 moveDir = transform.TransformDirection (Vector3.forward);
						transform.position += moveDir * moveSpeed * Time.deltaTime;
	
			
						// Coming closer than magnitudeMax, measured in this object's local space,
						// moves on to the next waypoint and wraps to index 0.
						if (relativePos.magnitude < magnitudeMax) {
								currentWaypoint++;
								if (currentWaypoint >= WaypointCam.waypoints.Length) {
										currentWaypoint = 0; 
								}
						}

				}

	}
}
