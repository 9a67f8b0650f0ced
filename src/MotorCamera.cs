/*
 * Keeps the camera behind and above the target along the camera's own backward direction, and
 * pulls it closer when geometry blocks the view. Each Update eases distance toward targetdistance
 * with SmoothDamp. It then casts a ray backward from haight above the target, and a hit places the
 * camera at the hit distance.
 */
using UnityEngine;

public class MotorCamera : MonoBehaviour {

	public Transform target;
	public float smooth = 0.3f; 
	public float distance = 5.0f; 
	public float haight = 5.0f; 
	public float Angle = 20.0f;
	float yVelocity;
	float xVelocity;
	int Switch;
	float backAngle;
	Bike bikeScript;
	public LayerMask lineOfSightMask = 0;
	Transform tr;
	
	public bool isnitro;
	public float targetdistance;
	
	void Start () {
		tr=transform;
		// The target starts at the inspector distance, so changing targetdistance later produces a
		// smooth zoom.
		targetdistance=distance;
	}
 
	void Update () {
		distance=Mathf.SmoothDamp(distance,targetdistance,ref yVelocity,smooth);
		// The direction comes from the camera's current rotation, which this script never changes.
		Vector3 direction = tr.rotation * -Vector3.forward;
        float targetDistance  = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), direction);
       
        Vector3 position = target.position + new Vector3(0, haight, 0) + (direction * targetDistance);
        transform.position = position;
	}
	
	float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;
        
        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
            return hit.distance;
        else
            return distance;
    }
}
