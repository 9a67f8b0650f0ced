/*
 * Runs a race that removes one racer every eliminationtime seconds until one is left or the player
 * is out. UpdateRace adds up the elapsed time and shows the countdown. At each threshold,
 * doElimination takes the racer at index totalbikersleft-1, so it depends on the list order at
 * that moment.
 */
using UnityEngine;
using System.Collections.Generic;

public class EliminationRace : RaceType {
	
	public int totallaps{get; set;}
	public bool isgamestart{get; set;}
	public float eliminationtime = 20;

	private List<BikerRaceProperties> bikersraceproperties;
	private float currenttime;
	private List<BikerRaceProperties> standings;
	private int totalbikersleft;
	
	private RaceManager racemanager;

	public EliminationRace(List<BikerRaceProperties> bikersraceproperties, RaceManager racemanager){
		this.racemanager = racemanager;
		this.bikersraceproperties = bikersraceproperties;
		this.standings = new List<BikerRaceProperties>();
		this.totalbikersleft = this.bikersraceproperties.Count;
	}

	public void UpdateRace(float time){
		if(isgamestart){
			currenttime+=time;
			
			// The countdown shown is eliminationtime minus elapsed, e.g. 7.5 s elapsed shows 12.5.
			racemanager.setEliminationTime(eliminationtime-currenttime, totalbikersleft);
			
			if(currenttime >= eliminationtime && totalbikersleft > 1){
				doElimination();
				// The timer restarts at zero, and any time past eliminationtime is dropped.
				currenttime=0.0f;
			}
		}
	}
	
	private void doElimination(){
		BikerRaceProperties brp = bikersraceproperties[totalbikersleft-1];
		standings.Add(brp);
		
		if(brp.playertype == BikerRaceProperties.Type.player){
			racemanager.setPlayerEliminatedLabel("You got Eliminated");
			// When the player goes out, the remaining racers are added from the back. For example,
			// with 4 left and the player at index 3, indices 2, 1 and 0 are added.
			for(int i=totalbikersleft-2;i>=0;--i){
				standings.Add(bikersraceproperties[i]);
			}
			isgamestart = false;
			racemanager.endGame();
		}
		else{
			racemanager.setPlayerEliminatedLabel("Player " + brp.bikername + " Eliminated");
			// Decreasing the count makes the next elimination pick the new last slot of the active
			// range.
			brp.gameObject.SetActive(false);
			--totalbikersleft;
			if(totalbikersleft == 1){
				standings.Add(bikersraceproperties[0]);
				isgamestart=false;
				racemanager.endGame();
			}
		}
	}
	
	public List<BikerRaceProperties> getStandings(){
		return standings;
	}
}
