/*
 * Hides the error popup at start. Other code shows or hides it through showErrorpop.
 */
using UnityEngine;

public class ErrorHandler : MonoBehaviour {

	public GameObject errorpop;

	// Use this for initialization
	void Start () {
		errorpop.SetActive(false);
	}
	
	public void showErrorpop(bool val){
		errorpop.SetActive(val);
	}
}
