/*
 * Requests the given url and tells the UIPlaySound callback whether it finished without error. The
 * caller must run the returned enumerator as a coroutine.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CheckInternetConnection : MonoBehaviour {
	
	public IEnumerator<WWW> checkforconnection(string url,UIPlaySound callback){
		WWW www=new WWW(url);
		yield return www;
		
		
		if(www.error==null){
			callback.isInternetConnectedCallback(true);
		}else{
			callback.isInternetConnectedCallback(false);
		}
	}
}
