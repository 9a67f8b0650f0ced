/*
 * Registers this device's player with the game server. Start calls registerForGCM when
 * AndroidCenter has no registration id. Otherwise it asks the server whether this device's unique
 * identifier is known, and posts the player's details through sendPlayerInfo if it is not.
 * sendPlayerInfo is public so that the registration callback can send the same details later.
 */
using UnityEngine;
using System.Collections;

public class ChallengeAcceptHandler : MonoBehaviour {
	
	private AndroidCenter center;
	
	void Start(){
		center=new AndroidCenter();

		if(center.getRegistrationID()==string.Empty){
			center.registerForGCM("YOUR_GCM_SENDER_ID");
		}else{
			StartCoroutine(isplayerexist());
		}
		
	}

	private IEnumerator isplayerexist(){
		
		
  		string uid=SystemInfo.deviceUniqueIdentifier;
		string userurl="http://203.0.113.10/highwayrider/isPlayerExcist.php?UUID="+uid;
		
		
		WWW www=new WWW(userurl);
		yield return www;
	
		if(www.error==null){
			Debug.Log(www.text);
		
			SimpleJSON.JSONNode node=SimpleJSON.JSON.Parse(www.text);
		    string uuid=node[0]["UID"];
			// A missing UID in the first returned record is read as the player not being stored
			// yet.
			if(uuid==null){
				StartCoroutine(sendPlayerInfo());
			}else{
				Debug.Log("user exists");

			}
		}else{
			Debug.Log("WWW Error: "+www.error);
		}
		
		
	}




	public IEnumerator sendPlayerInfo(){
		
		string url="http://203.0.113.10/highwayrider/setPlayerData.php";
		
		string alias=PlayerPrefs.GetString("alias");
		// Every new player starts with a score of "0".
		string score="0";
		string uid=SystemInfo.deviceUniqueIdentifier;
		string gcm=center.getRegistrationID();
		string email=center.getEmail();
		
		Debug.Log(alias+" "+score+" "+uid);
		
		WWWForm form=new WWWForm();
		form.AddField("email",email);
		form.AddField("gcm",gcm);
		form.AddField("name",alias);
		form.AddField("uid",uid);
		form.AddField("score",score);
		
		WWW www=new WWW(url,form);	
		yield return www;
		
		if(www.error==null){
			Debug.Log("WWW Ok!: "+www.text);
		}else{
			Debug.Log("WWW Error: "+www.error);
		}
	}
}
