using UnityEngine;

/// <summary>
/// A corner of the track's path, and whether the player has passed it.
/// </summary>
public class Waypoint {
	
	public Vector3 position;
	public bool passed;
	
	public Waypoint(Vector3 position, bool passed){
		this.position=position;
		this.passed=passed;
	}
}
