using UnityEngine;

public class LoadingRotate : MonoBehaviour {

	
	private Transform tr;
	
	// Use this for initialization
	void Start () {
		tr=transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Spins -40 degrees per second about Z, independent of frame rate.
		tr.Rotate(0,0,-40*Time.deltaTime);
	}
}
