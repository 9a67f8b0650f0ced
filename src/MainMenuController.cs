/*
 * Sets up the main menu: music volume, a welcome text with the stored alias, ad display, and a
 * request for challenge data. FetchData calls a web service with the device identifier and parses
 * the JSON array it returns. It then shows how many entries have both win and lost equal to zero,
 * or "No Internet" if the request reports an error.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class MainMenuController : MonoBehaviour {
	
	public GameObject notificationlabel;
	
	private UILabel notification;	
	private AndroidCenter center;

	void Awake(){
		GameObject.FindGameObjectWithTag("musiccontroller").GetComponent<AudioSource>().volume = 0.5f;
	}
	
	void Start () {
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		string aliasname = PlayerPrefs.GetString("alias");
		UILabel alias = GameObject.FindGameObjectWithTag("aliasname").GetComponent<UILabel>();
		alias.text = "Welcome, " + aliasname;
		
		notification = notificationlabel.GetComponent<UILabel>();
		notification.text = string.Empty;
		
		center = new AndroidCenter();
		// The first run always shows the ad wall and records that it did. Later runs show it only
		// when Random.Range(0,10) returns 0 or 1, a 2 in 10 chance.
		if(PlayerPrefs.GetInt("airpushad") == 0){
			center.showAdWall();
			PlayerPrefs.SetInt("airpushad",1);
			Debug.Log("Airpush");
		}
		else{
			if(Random.Range(0,10)<2){
				center.showAdWall();
			}
		}
		
		AdmobAd.Instance().LoadInterstitialAd();
		
		StartCoroutine(FetchData());
	}
	
	IEnumerator FetchData(){
		string URL = "http://203.0.113.10/highwayrider/getChallenge.php?UUID=" + SystemInfo.deviceUniqueIdentifier;
		WWW www = new WWW(URL);
		// The coroutine resumes once the request has finished.
		yield return www;
        
		if (www.error == null) {
			var N = JSON.Parse(www.text);
			Debug.Log(www.text);
	        int count = 0;
	        for (int i = 0; i < N.Count; ++i){
				// int.Parse throws on a value that isn't a whole number, which stops the coroutine
				// before the notification text is set.
				int win = int.Parse(N[i]["win"]);
				int lost = int.Parse(N[i]["lost"]);
	           	if(win == 0 && lost == 0){
					++count;
				}
	        }
			notification.text = count + " new challenges.";
	    }
		else{
	    	notification.text = "No Internet";
	    }
	}
}
