using UnityEngine;

/// <summary>
/// A menu button: it goes to its scene through the loading screen. A button that needs the game's
/// server (it has a url) first checks the connection, and shows the error pop-up when that fails.
/// </summary>
public class UIPlaySound : MonoBehaviour {
	
	public string levelname;
	public string url;
	public CheckInternetConnection internetconnection;
	public ErrorHandler errorhandler;
	
	void OnClick(){
		if(string.IsNullOrEmpty(url)){
			loadLevel();
		}else{
			StartCoroutine(internetconnection.checkforconnection(url,this));
		}
	}
	
	public void isInternetConnectedCallback(bool isconnected){
		if(isconnected){
			loadLevel();
		}else{
			errorhandler.showErrorpop(true);
		}
	}
	
	private void loadLevel(){
		LoadingScript.levelname=levelname;
		Application.LoadLevel("loading");
	}
}
