/*
 * Computes a NavMesh path once, from where this object starts to the destination, and uses its
 * corners to put a bike back on the course. Update retries the path every frame until it succeeds.
 * Until then, resetbike does nothing. Once the path exists, resetbike moves the bike to the corner
 * nearest it, at a fixed height, and turns it to face away from the following corner.
 */
using UnityEngine;

public class BikeResetHandler : MonoBehaviour {

	public GameObject waypoint;
	public GameObject destination;
	
	private Vector3 initposition;
	private Vector3 destposition;
	private NavMeshPath path;
	private bool foundpath;
	
	private Vector3[] waypoints;

	void Start () {
		initposition = transform.position;
		destposition = destination.transform.position;
		path = new NavMeshPath();
	}
	
	void Update () {
		if(!foundpath){
			// Once a path is found, the corners are taken a single time and never recomputed.
			foundpath = NavMesh.CalculatePath(initposition, destposition, 13, path);
			if(foundpath){
				waypoints = path.corners;
			}
		}
	}
	
	public void resetbike(Transform biketransform){
		
		if(foundpath){
			float shortestdistance = Vector3.Distance(waypoints[0], biketransform.position);
			Vector3 wp = waypoints[0];
			// Reading index 1 needs the path to have at least two corners.
			Vector3 wpafter = waypoints[1];
			
			for(int i=1;i<waypoints.Length;i++){
				float currentdist = Vector3.Distance(waypoints[i], biketransform.position);
				if(currentdist < shortestdistance){
					wp = waypoints[i];
					// The last corner pairs with the first, so with 5 corners a nearest index of 4
					// uses index 0 as the next corner.
					if(i == waypoints.Length - 1){
						wpafter = waypoints[0];
					}
					else{
						wpafter = waypoints[i+1];
					}
					shortestdistance = currentdist;
				}
			}
			biketransform.position = new Vector3(wp.x,20.4f,wp.z);
			biketransform.forward = -(wpafter - wp);
		}
	}
}
