/*
 * Loads the scene named by the static levelname asynchronously and shows progress on a slider.
 * levelname must be set before this scene starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
	
	public GameObject progressloadslider;
	public static string levelname;
	
	private UISlider progressLoad;

	IEnumerator Start(){
		
		progressLoad = progressloadslider.GetComponent<UISlider>();
		progressLoad.sliderValue = 0.0f;
		
		AsyncOperation async = Application.LoadLevelAsync(levelname);
		while(!async.isDone){
			progressLoad.sliderValue = async.progress;
			// Waits one frame between progress updates.
			yield return 0;
		}
	}

}
