using UnityEngine;

/// <summary>
/// Turns the object about Y at 10 degrees per second, independent of frame rate.
/// </summary>
public class BikerGarageRotate : MonoBehaviour {
	
	private Transform tr;
	
	// Use this for initialization
	void Start () {
		tr=transform;
	}
	
	// Update is called once per frame
	void Update () {
		tr.Rotate(new Vector3(0,10*Time.deltaTime,0));
	}
}
