using UnityEngine;

/// <summary>
/// Counts the race in: the lights come on one a second, and one second after the last the race
/// starts for the player and the opponents.
/// </summary>
public class StartLightController : MonoBehaviour {
	
	public GameObject[] lights;
	public float lighttime=1f;
	
	private BikerControl bikercontrol;
	private RaceManager racemanager;
	private float timelapsed;
	private int lightson=-1;
	
	void Start () {
		for(int i=0;i<lights.Length;i++){
			lights[i].SetActive(false);
		}
		bikercontrol=GameObject.FindGameObjectWithTag("playerbike").GetComponent<BikerControl>();
		racemanager=GameObject.FindGameObjectWithTag("racemanager").GetComponent<RaceManager>();
	}
	
	void Update () {
		if(lightson==-1){
			bikercontrol.setStartGame(true);
			lightson=0;
		}
		if(lightson>lights.Length){
			return;
		}
		
		timelapsed+=Time.deltaTime;
		if(timelapsed>=lighttime){
			timelapsed=0;
			if(lightson<lights.Length){
				lights[lightson].SetActive(true);
			}else{
				bikercontrol.setStartRace(true);
				racemanager.race.isgamestart=true;
				RaceManager.isgamestart=true;
			}
			lightson++;
		}
	}
}
