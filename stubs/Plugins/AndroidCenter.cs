// Stand-in for the game's Android plug-in: the push registration is kept in the phone's storage and
// announced to the scene's ChallengeAcceptGCMHandler, as the plug-in's message would; the e-mail is DEVICE_EMAIL.
using UnityEngine;

public class AndroidCenter {
	public string getRegistrationID() {
		return PlayerPrefs.GetString("gcmregistration");
	}

	public void registerForGCM(string senderid) {
		PlayerPrefs.SetString("gcmregistration", System.Guid.NewGuid().ToString("N"));
		GameObject.Find("ChallengeAcceptGCMHandler").SendMessage("onGCMReceived", getRegistrationID());
	}

	public string getEmail() {
		return System.Environment.GetEnvironmentVariable("DEVICE_EMAIL") ?? "";
	}

	public void showAdWall() {
		Debug.Log("Ad wall shown");
	}
}
