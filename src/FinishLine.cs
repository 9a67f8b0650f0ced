/*
 * Counts laps when a racer's collider enters a trigger. The object named finishline adds a lap,
 * but for the player only while wrongDir is false. The object named wrongline flips the shared
 * static wrongDir each time the player passes it.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour {
	public static bool wrongDir =false;
	
	void Start(){
		wrongDir=false;
	}
	
	void OnTriggerEnter(Collider other){
		try{
		// The racer component is looked up three parents above the collider, and any failure is
		// caught and ignored.
		Transform bikertransform = other.gameObject.transform.parent.parent.parent;
		BikerRaceProperties bikerproperties = bikertransform.GetComponent<BikerRaceProperties>();
		
		if(bikerproperties != null){
			if(name=="finishline"){
				if(bikerproperties.playertype == BikerRaceProperties.Type.player && !wrongDir){
					bikerproperties.currentlap+=1;
				}
				else if(bikerproperties.playertype != BikerRaceProperties.Type.player){
					bikerproperties.currentlap+=1;
				}
			}
			else if(name == "wrongline"){
				if(bikerproperties.playertype == BikerRaceProperties.Type.player){
					wrongDir = !wrongDir;
				}
			}
		}
		}
		catch{}
	}
}
