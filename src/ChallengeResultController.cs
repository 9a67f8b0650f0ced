/*
 * Shows the result of a challenge race and reports it to the server. Start reads both lap times
 * and names from PlayerPrefs, shows the player's time, adds 1000 money, and records a win when the
 * player's time is not greater than the opponent's. Depending on ischallenge, it either sends a
 * new challenge or posts updated win and loss counts. A time below the stored best is saved and
 * sent as a high score. Each request runs as its own coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChallengeResultController : MonoBehaviour {
	
	public GameObject playername;
	public GameObject challengetext;
	public GameObject playertime;
	private WWWForm form;
	private WWW www;
	private string url;

	private GameObject racemanagerobj;
	
	private float mtime,otime;
	private string oppuuid;
	private string muuid;
	private int iswin;
	private string mname,oname;
	private string mformattedtime;
	private string challengetextstring;
	private UILabel challengetextlabel;
	
	void Awake(){
		
		float music=PlayerPrefs.GetFloat("music");
		AudioSource audiosource=GetComponent<AudioSource>();
		audiosource.volume=music;
		audiosource.Play();	
	}
	
	void Start () {
		racemanagerobj=GameObject.FindGameObjectWithTag("racemanager");
		
		mtime=PlayerPrefs.GetFloat("LapTime");
		oppuuid=PlayerPrefs.GetString("OpponentUUID");
		otime=PlayerPrefs.GetFloat("OpponentLapTime");
		muuid=SystemInfo.deviceUniqueIdentifier;
		oname=PlayerPrefs.GetString("OpponentName");
		mname=PlayerPrefs.GetString("alias");
		
		
		// Hours:minutes:seconds. A lap time of 125.4 gives 00:02:05.
		mformattedtime=string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(mtime/3600), Mathf.Floor(mtime/60%60), Mathf.Floor(mtime%60));
		playertime.GetComponent<UILabel>().text=mformattedtime;
		playername.GetComponent<UILabel>().text=mname;
		
		challengetextlabel=challengetext.GetComponent<UILabel>();
	
		
		int money=PlayerPrefs.GetInt("money");
		// Money is added each time this scene starts, whether the race was won or lost.
		PlayerPrefs.SetInt("money",money+1000);
		
		
		// A tie counts as a win.
		if(mtime<=otime){
			iswin=1;
		}else{
			iswin=0;
		}
		
		
		
		int ischallenge=PlayerPrefs.GetInt("ischallenge");
		// A value of 1 sends a new challenge and 0 reports the outcome of an accepted one. Any
		// other value sends neither.
		if(ischallenge==1){
			StartCoroutine(sendChallengeResult());
		}else if(ischallenge==0){
			StartCoroutine(sendAcceptResult());
		}
		
		float besttime=PlayerPrefs.GetFloat("besttime");
		if(mtime<besttime){
			
			PlayerPrefs.SetFloat("besttime",mtime);
			StartCoroutine(sendResult());
		}
		
	}
	
	
	
	private IEnumerator sendChallengeResult(){
		
		form=new WWWForm();
		url="http://203.0.113.10/highwayrider/challenge.php";
		form.AddField("from",muuid);
		form.AddField("to",oppuuid);
		// Invariant culture keeps a dot as the decimal separator whatever the device locale.
		form.AddField("score",mtime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		form.AddField("name",mname);
		
		www=new WWW(url,form);
		
		yield return www;
		
		if(www.error==null){
			Debug.Log("WWW Ok!: "+www.text);
			
			challengetextstring="Successfully challenged\n"+oname+" with\n Lap-Time of "+mformattedtime;
			challengetextlabel.text=challengetextstring;
			
		}else{
			Debug.Log("WWW Error: "+www.error);
			
			challengetextstring="Please check\n internet connection.\n Challenge not send";
			challengetextlabel.text=challengetextstring;
		}
	}
	
	
	
	private IEnumerator sendAcceptResult(){
		form=new WWWForm();
		url="http://203.0.113.10/highwayrider/setWin.php";
		form.AddField("uid",PlayerPrefs.GetString("challengeid"));
		// The counts are stored as strings. With win "3" and a win, this posts 4 wins and
		// unchanged losses. int.Parse throws on a missing or non-numeric value, which ends the
		// coroutine before the request is sent.
		int twin=int.Parse(PlayerPrefs.GetString("win"))+iswin;
		int tloose=int.Parse(PlayerPrefs.GetString("loose"))+(1-iswin);
		
		form.AddField("win",twin.ToString());
		form.AddField("lost",tloose.ToString());
		
		www=new WWW(url,form);
		
		yield return www;
		
		if(www.error==null){
			Debug.Log("WWW Ok!: "+www.text);
		}else{
			Debug.Log("WWW Error: "+www.error);
		}
	}
	
	
	
	private IEnumerator sendResult(){
		
		WWWForm form=new WWWForm();
		string url="http://203.0.113.10/highwayrider/setHighScore.php";
		
		form.AddField("uid",muuid);
		form.AddField("score",mtime.ToString(System.Globalization.CultureInfo.InvariantCulture));
		
		WWW www=new WWW(url,form);
		
		yield return www;
		
		if(www.error==null){
			Debug.Log("WWW Ok!: "+www.text);
		}else{
			Debug.Log("WWW Error: "+www.error);
		}
	}
	
	
	public void restart(){
		// The race manager object is destroyed before the intro scene loads.
		Destroy(racemanagerobj);
		Application.LoadLevel("intro");
	}
	
	
}
