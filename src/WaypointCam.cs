/*
 * Publishes its child transforms as a shared static waypoint list and draws each one as gizmo
 * spheres in the editor.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour
{
	public static Transform[] waypoints;
	public Color WaypointsColor = new Color(1f, 0f, 0f, 1f);
    
	public bool draw = true;

	void Awake()
	{
		// GetComponentsInChildren also returns this object's own transform, so that transform is
		// waypoint 0.
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}

	void OnDrawGizmos()
	{
		if (draw)
		{
			waypoints = gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform wp in waypoints)
			{
				Gizmos.color = WaypointsColor; 
				Gizmos.DrawSphere(wp.position,1);
	
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere(wp.position, 6f);
			}
        }
	}
}
