/*
 * Keeps the finish line hidden until a collider whose third ancestor has BikerRaceProperties
 * enters this trigger. Shallower colliders throw, and the empty catch ignores them.
 */
using UnityEngine;

public class FinishLineEnabler : MonoBehaviour {
	
	public GameObject finishline;
	
	// Use this for initialization
	void Start () {
		finishline.SetActive(false);
	}

	void OnTriggerEnter(Collider other){
		
		
		try{
			Transform tr=other.gameObject.transform.parent.parent.parent;
			BikerRaceProperties bikeproperties=tr.GetComponent<BikerRaceProperties>();
			if(bikeproperties!=null){
				finishline.SetActive(true);
			}
		}catch{
			
		}
		
	}
}
