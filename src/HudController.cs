/*
 * Shows the race HUD for the player bike. Each frame Update turns RPM into a needle angle, updates
 * speed, position or the wrong-way marker and the nitro level, and clears the elimination message
 * after two seconds. Race code pushes values in through the setters; setPosition only stores a
 * value, which Update then shows. The gauges stay idle until setHUDDisplay finds the object tagged
 * playerbike.
 */
using UnityEngine;

public class HudController : MonoBehaviour {
	
	// Hud GameObjects
	public GameObject nitrometer;
	private UISlider nitroslider;
	
	public GameObject needle;
	
	public GameObject labelspeed;
	private UILabel speedlabel;
	
	public GameObject eliminationtimer;
	private UILabel eliminationtimerlabel;
	
	public GameObject playereliminated;
	private UILabel playereliminatedlabel;
	
	public GameObject laptime;
	private UILabel laptimelabel;
	
	public GameObject position;
	private UILabel positionlabel;
	
	public GameObject totalplayers;
	private UILabel totalplayerslabel;
	
	public GameObject currentlap;
	private UILabel currentlaplabel;
	
	public GameObject totallaps;
	private UILabel totallapslabel;
	
	
	
	public GameObject wrongwaysprite;
	
	// misc
	private bool iseliminationshown=false;
	private float eliminationlabeltime;
	private GameObject playerbike;
	private BikerControl playerbikercontrol;
	
	private int lastgear=0;
	private Transform needletr;
	private int lastspeed=0;
	private int positionval;
	private int lastpositionval=0;
	private string na;
	
	
	
	
	// Use this for initialization
	void Start () {
		laptimelabel=laptime.GetComponent<UILabel>();
		
		nitroslider=nitrometer.GetComponent<UISlider>();
		
		speedlabel=labelspeed.GetComponent<UILabel>();
		
		playereliminatedlabel=playereliminated.GetComponent<UILabel>();
		
		eliminationtimerlabel=eliminationtimer.GetComponent<UILabel>();
		
		positionlabel=position.GetComponent<UILabel>();
		
		totalplayerslabel=totalplayers.GetComponent<UILabel>();
		
		totallapslabel=totallaps.GetComponent<UILabel>();
		
		currentlaplabel=currentlap.GetComponent<UILabel>();
		
		needletr=needle.transform;
		
	
		
		wrongwaysprite.SetActive(false);
		na="-";
		
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(playerbikercontrol!=null){
			// An RPM of 2500 gives -100, which stays within -260..0, and the +28 offset turns the
			// needle to -72 degrees around z.
			float currentRPM=-(playerbikercontrol.getMotorRPM()/25);
			currentRPM=Mathf.Clamp(currentRPM,-260,0);
				
			needletr.rotation=Quaternion.Euler(0,0,currentRPM+28);
			
			// The cast applies before the division, so 87.9 becomes 87 and then 43 by integer
			// division.
			int speed=(int)playerbikercontrol.getSpeed()/2;
			
			// The label is rewritten only when the whole-number speed changes.
			if(speed!=lastspeed){
				speedlabel.text=speed.ToString();
			
			}
			lastspeed=speed;
			
			
			// While the static wrongDir flag is set, the position shows "-".
			if(WrongDirectionHandler.wrongDir){
				positionlabel.text=na;
				wrongwaysprite.SetActive(true);
			}else{
				positionlabel.text=positionval.ToString();
				lastpositionval=positionval;
				wrongwaysprite.SetActive(false);
			}

			// The nitro level runs 0..100 and the slider runs 0..1.
			nitroslider.sliderValue=playerbikercontrol.getNitroLevel()/100;
			
		}
		
		
		
		
		if(iseliminationshown){
			eliminationlabeltime+=Time.deltaTime;
			// The two seconds count from the first message. A new call before then does not reset
			// eliminationlabeltime.
			if(eliminationlabeltime>=2){
				playereliminatedlabel.text=string.Empty;
				iseliminationshown=false;
				eliminationlabeltime=0;
			}
		}
		
	}
	
	
	
	
	
	// setEliminationTimerLabel to run in eliminationrun
	public void setEliminationTimerLabel(string text){
		eliminationtimerlabel.text=text;
	}
	
	// setPlayerEliminatedLabel to run in eliminationrun
	public void setPlayerEliminatedLabel(string text){
		playereliminatedlabel.text=text;
		iseliminationshown=true;
	}
	
	// in laprace
	public void setTotalLaps(int n){
		if(n==1){
			totallapslabel.text="/"+n.ToString();
		}else{
			totallapslabel.text="/"+n.ToString();
		}
	}
	
	public void setTotalPlayers(int n){
		totalplayerslabel.text="/"+n.ToString();
	}
	
	public void setPosition(int position){
		positionval=position;
	}
	
	// LapRace implementation
	public void setCurrentLap(int currentlap){
		if(currentlaplabel!=null){
			currentlaplabel.text=currentlap.ToString();
		}
		
	}
	
	// run one time
	public void setHUDDisplay(int gametype){
		// Laprace implementation
		if(gametype==0){
			// Lap races (gametype 0) hide the elimination widgets. Other types keep them.
			playereliminated.SetActive(false);
			eliminationtimer.SetActive(false);
		}
		
		playerbike=GameObject.FindGameObjectWithTag("playerbike");
		// Until this runs, playerbikercontrol is null and Update skips the gauges.
		playerbikercontrol=playerbike.GetComponent<BikerControl>();
		
	}
	
	// laprace implementation
	public void setLapTime(float time){
		// Hours:minutes:seconds. 3725 seconds gives 01:02:05.
		string formattedtime=string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(time/3600), Mathf.Floor(time/60%60), Mathf.Floor(time%60));
		
		laptimelabel.text=formattedtime;
	}
	
}
