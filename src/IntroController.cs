/*
 * Runs the intro scene. On first launch it writes default preferences, starts the music at the
 * saved volume, and then lets introcontroller either open the alias popup when no alias is saved,
 * or load menuscene a little over two seconds later.
 */
using UnityEngine;

public class IntroController : MonoBehaviour {
	
	public GameObject aliaspopup;

	private bool starttimer=false;
	private float timelapsed;
	private string alias;
	
	void Awake(){
		int isinit=PlayerPrefs.GetInt("isinit");
		// GetInt returns 0 for a missing key, so only a first launch writes the defaults.
		if(isinit==0){
			initPrefs();
		}
		
		// music
		float music=PlayerPrefs.GetFloat("music");
		AudioSource audiosource=GameObject.FindGameObjectWithTag("musiccontroller").GetComponent<AudioSource>();
		audiosource.volume=music;
		audiosource.Play();	
		
	
	}

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		aliaspopup.SetActive(false);
		
		alias=PlayerPrefs.GetString("alias");
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(starttimer){
			timelapsed+=Time.deltaTime;
			if(timelapsed>2){
				Application.LoadLevel("menuscene");
				starttimer=false;
			}
		}
	}
	
	
	
	public void introcontroller(){
		if(alias==string.Empty){
			aliaspopup.SetActive(true);
		}else{
			starttimer=true;
		}
	}
	
	private void initPrefs(){
		PlayerPrefs.SetInt("currentbike",0);
		PlayerPrefs.SetInt("money",10000);
		// A best time this high means the first lap time the player gets will be below it, so it
		// is saved and sent as a high score.
		PlayerPrefs.SetFloat("besttime",10000);
		PlayerPrefs.SetInt("isinit",1);
		PlayerPrefs.SetFloat("music",0.5f);
		PlayerPrefs.SetFloat("sound",1);
		PlayerPrefs.SetFloat("sensitivty",2f);
	}
}
