using UnityEngine;

public class ChallengeAcceptGCMHandler : MonoBehaviour {

	private AndroidCenter c;
	
	private string url;
	private string alias;
	private string uid;
	private string gcm;
	private string score;
	private string email;
	
	void Start(){
		c=new AndroidCenter();
	}
	
	public void onGCMReceived(string mssg){
		Debug.Log("GCMRe "+mssg);
		ChallengeAcceptHandler ss=GameObject.FindGameObjectWithTag("challengeaccepthandler").GetComponent<ChallengeAcceptHandler>();
		StartCoroutine(ss.sendPlayerInfo());

	}
	
	
}
