using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the scene's race: keeps every rider's BikerRaceProperties in one list sorted leader first,
/// gives each its position, counts the race's time and ends the game in the result scene. It lives
/// on into the result scene, which destroys it on restart.
/// </summary>
public class RaceManager : MonoBehaviour {
	
	public static bool isgamestart;
	
	// 0 circuit race, 1 elimination race
	public int racetype;
	public int totallaps=2;
	
	[HideInInspector]
	public RaceType race;
	
	private List<BikerRaceProperties> bikersraceproperties;
	private HudController hudcontroller;
	private float racetime;
	
	void Start () {
		isgamestart=false;
		DontDestroyOnLoad(gameObject);
		
		hudcontroller=GetComponent<HudController>();
		bikersraceproperties=new List<BikerRaceProperties>(FindObjectsOfType<BikerRaceProperties>());
		
		if(racetype==0){
			race=new CircuitRace(bikersraceproperties,this);
		}else{
			race=new EliminationRace(bikersraceproperties,this);
		}
		race.totallaps=totallaps;
		
		hudcontroller.setHUDDisplay(racetype);
		hudcontroller.setTotalLaps(totallaps);
		hudcontroller.setTotalPlayers(bikersraceproperties.Count);
	}
	
	void Update () {
		bikersraceproperties.Sort();
		for(int i=0;i<bikersraceproperties.Count;i++){
			bikersraceproperties[i].position=i+1;
		}
		
		if(race.isgamestart){
			racetime+=Time.deltaTime;
		}
		race.UpdateRace(Time.deltaTime);
	}
	
	// shows the race's time so far
	public void setLapTime(float frametime){
		hudcontroller.setLapTime(racetime);
	}
	
	public void setEliminationTime(float timeleft, int bikersleft){
		hudcontroller.setEliminationTimerLabel(timeleft.ToString("0"));
		hudcontroller.setTotalPlayers(bikersleft);
	}
	
	public void setPlayerEliminatedLabel(string text){
		hudcontroller.setPlayerEliminatedLabel(text);
	}
	
	public void endGame(){
		PlayerPrefs.SetFloat("LapTime",racetime);
		Application.LoadLevel("result");
	}
}
