/*
 * Builds the NavMesh corners once, from the start position to the destination, then tracks which
 * corner a bike is nearest to. checkDirection moves a current-corner index: a higher corner clears
 * the static wrongDir and a lower one sets it. A jump of more than 10 corners changes the lap
 * count. Jumping to a higher corner sets wrongDir and removes a lap, while jumping to a lower one
 * adds a lap. The method returns true in every case.
 */
using UnityEngine;

public class WrongDirectionHandler : MonoBehaviour {

	public GameObject destination;
	
	private Vector3 initposition;
	private Vector3 destposition;
	private NavMeshPath path;
	private bool foundpath;
	public static bool wrongDir =false;
	
	private Waypoint[] waypoints;
	private int currentcorner ;

	void Start () {
		wrongDir=false;
		initposition = transform.position;
		destposition = destination.transform.position;
		path = new NavMeshPath();
	}
	
	void Update () {
		if(!foundpath){
			foundpath = NavMesh.CalculatePath(initposition, destposition, 13, path);
			if(foundpath){
				waypoints = new Waypoint[path.corners.Length];
			
				for(int i=0;i<waypoints.Length;i++){
					waypoints[i] = new Waypoint(path.corners[i], false);
				}
			}
		}
	}
	
	public bool checkDirection(Transform biketransform){
		
		if(foundpath){
			float shortestdistance = Vector3.Distance(waypoints[0].position, biketransform.position);
			Waypoint wp = waypoints[0];
			// Reading index 1 needs at least two corners.
			Waypoint wpafter = waypoints[1];
			int nearestcorner=0;
			
			for(int i=1;i<waypoints.Length;i++){
				float currentdist = Vector3.Distance(waypoints[i].position, biketransform.position);
				if(currentdist < shortestdistance){
					wp = waypoints[i];
					nearestcorner = i;
					shortestdistance = currentdist;
				}
			}
			
			// For example, going from corner 28 to nearest 1 is a jump of 27, which is lower, so a
			// lap is added. Going from corner 2 to corner 5 is a jump of 3, which is higher, so
			// wrongDir is cleared.
			var cornerjump = Mathf.Abs(nearestcorner - currentcorner);
			if(cornerjump>10){		
				if(nearestcorner>currentcorner){
					wrongDir=true;
					// The bike transform must carry a BikerRaceProperties component for the lap
					// change.
					biketransform.GetComponent<BikerRaceProperties>().currentlap-=1;
				}
				else{
					biketransform.GetComponent<BikerRaceProperties>().currentlap+=1; 
				}
				currentcorner=nearestcorner;
			}else{
				if(nearestcorner>currentcorner){
					wrongDir=false;
				   	currentcorner = nearestcorner;
				}
				else if(nearestcorner<currentcorner){
					wrongDir=true;
				 	currentcorner = nearestcorner;
				}
			}
		}
		return true;
	}
}
