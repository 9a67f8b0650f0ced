/*
 * Tracks each racer's lap, remaining distance and standing, and gives an order for ranking racers.
 * Every frame, Update computes a NavMesh path from the current position to the destination. It
 * hands the corners once to a SteerBehaviour on the same object and sums the corner-to-corner
 * lengths into distanceleft. For the player, changes to position and currentlap are sent to the
 * HudController on the object tagged racemanager. CompareTo ranks higher laps first, then the
 * shorter remaining distance.
 */
using UnityEngine;

public class BikerRaceProperties : MonoBehaviour, System.IComparable<BikerRaceProperties>{ 

	public enum Type{
		player,
		opponent
	}
	
	[HideInInspector]
	public string bikername;
	[HideInInspector]
	public string objectname;
	[HideInInspector]
	public bool listedinstandings = false;
	public Type playertype;
	public GameObject destination;
	[HideInInspector]
	public float distanceleft;
	[HideInInspector]
	public int currentlap;
	[HideInInspector]
	public int position;

	private Transform tr;
	private Rigidbody rb;
	private NavMeshPath path;
	private Vector3 targetPosition;
	private SteerBehaviour steerbehaviour;
	
	private HudController hudcontroller;
	private int lastposition = 0;
	private int lastlap =0 ;

	void Start () {
		currentlap = 0;
		tr = transform;
		rb = rigidbody;
		targetPosition = destination.transform.position;
		
		steerbehaviour = GetComponent<SteerBehaviour>();
		
		objectname = name;
		
		path = new NavMeshPath();
		
		// A stored isfirst of 1 starts the HUD at position 1; any other value starts it at 4.
		int isfirstposition = PlayerPrefs.GetInt("isfirst");
		int initpos = 3;
		if(isfirstposition == 1){
			initpos = 0;
		}
		
		hudcontroller = GameObject.FindGameObjectWithTag("racemanager").GetComponent<HudController>();
		hudcontroller.setPosition(initpos+1);
	}
	
	void Update () {
		// Any exception thrown during this frame's update is caught and ignored.
		try{
		
		bool pathfound = NavMesh.CalculatePath(tr.position, targetPosition, 13, path);
		
		if(pathfound){
			Vector3[] points = path.corners;
			if(steerbehaviour != null && !steerbehaviour.donewaypoints){
				steerbehaviour.foundpath = pathfound;
				steerbehaviour.waypoints = points;
				steerbehaviour.donewaypoints = true;
			}
			
			distanceleft = calculatedistanceleft(points);
			
			// Comparing against the last value shown means the HUD is only updated when the value
			// changes.
			if(playertype == Type.player && position != lastposition){
				hudcontroller.setPosition(position);
				lastposition = position;
			}
			
			if(playertype == Type.player && currentlap != lastlap){
				hudcontroller.setCurrentLap(currentlap);
				lastlap = currentlap;
			}
			
		}
		}
		catch{
		}
	}
	
	/// <summary>
	/// A negative result puts this racer ahead. For example, lap 3 against lap 2 gives -1, and on
	/// equal laps the smaller distanceleft sorts first.
	/// </summary>
	public int CompareTo(BikerRaceProperties other){
		if(currentlap > other.currentlap){
			return -1;
		}
		else if(currentlap < other.currentlap){
			return 1;
		}
		
		return distanceleft.CompareTo(other.distanceleft);
	}
	
	/// <summary>
	/// Adds up the segment lengths between corners, so fewer than two corners gives 0.
	/// </summary>
	private float calculatedistanceleft(Vector3[] points){
		float dist = 0.0f;
		for(int i=1;i<points.Length;i++){
			dist += (points[i] - points[i-1]).magnitude;
		}
		return dist;
	}
}
