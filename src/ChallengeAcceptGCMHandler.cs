/*
 * onGCMReceived logs the message, finds the ChallengeAcceptHandler by tag, and runs its
 * sendPlayerInfo on this component, so the coroutine stops if this object is destroyed.
 */
using UnityEngine;

public class ChallengeAcceptGCMHandler : MonoBehaviour {

	private AndroidCenter center;
	
	private string url;
	private string alias;
	private string uid;
	private string gcm;
	private string score;
	private string email;
	
	void Start(){
		center=new AndroidCenter();
	}
	
	public void onGCMReceived(string mssg){
		Debug.Log("GCMRe "+mssg);
		ChallengeAcceptHandler challengeaccepthandler=GameObject.FindGameObjectWithTag("challengeaccepthandler").GetComponent<ChallengeAcceptHandler>();
		StartCoroutine(challengeaccepthandler.sendPlayerInfo());

	}
	
	
}
