/*
 * Runs a race decided by lap count over a list of racers. While isgamestart is true, each
 * UpdateRace passes the lap time to RaceManager. Racers who have reached totallaps are added to
 * standings, once each, in the order they are found. When the player reaches totallaps, the race
 * stops and RaceManager ends the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircuitRace : RaceType {
	
	public int totallaps{get; set;}
	public bool isgamestart{get; set;}
	
	private List<BikerRaceProperties> bikersraceproperties;
	private List<BikerRaceProperties> standings;
	
	private RaceManager racemanager;
	
	public CircuitRace(List<BikerRaceProperties> bikersraceproperties, RaceManager racemanager){
		this.racemanager = racemanager;
		this.bikersraceproperties = bikersraceproperties;
		this.standings = new List<BikerRaceProperties>();
	}

	public void UpdateRace(float time){
		if(isgamestart){
			racemanager.setLapTime(time);
			
			// The loop walks the list from the end. The break at the player skips racers at lower
			// indices for this call.
			for(int i=bikersraceproperties.Count-1; i >= 0; --i){
				BikerRaceProperties brp = bikersraceproperties[i];
				
				if(brp.currentlap == totallaps){
					if(!brp.listedinstandings){
						standings.Add(brp);
						brp.listedinstandings = true;
					}
					if(brp.playertype == BikerRaceProperties.Type.player){
						isgamestart = false;
						racemanager.endGame();
						RaceManager.isgamestart = false;
						break;	
					}		
				}
			}
		}
	}
	
	private void showResult(){
		for(int i=0;i<standings.Count;i++){
			Debug.Log(standings[i].playertype);
		}
		isgamestart = false;

	}
	
	public List<BikerRaceProperties> getStandings(){
		return standings;
	}
}
