using UnityEngine;

/// <summary>
/// Rides an opponent along the corners that BikerRaceProperties hands it once the race has started:
/// corner after corner, back to the first after the last, lap after lap.
/// </summary>
public class SteerBehaviour : MonoBehaviour {
	
	public float speed=20f;
	
	[HideInInspector]
	public Vector3[] waypoints;
	[HideInInspector]
	public bool foundpath;
	[HideInInspector]
	public bool donewaypoints;
	
	private int currentwaypoint;
	private Transform tr;
	
	void Start () {
		tr=transform;
	}
	
	void Update () {
		if(!RaceManager.isgamestart || !foundpath){
			return;
		}
		
		Vector3 target=waypoints[currentwaypoint];
		tr.position=Vector3.MoveTowards(tr.position,target,speed*Time.deltaTime);
		if(Vector3.Distance(tr.position,target)<0.01f){
			currentwaypoint=(currentwaypoint+1)%waypoints.Length;
		}else{
			// the bikes face away from where they ride, as BikeResetHandler sets them
			tr.forward=-(target-tr.position);
		}
	}
}
