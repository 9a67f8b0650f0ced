using UnityEngine;

/// <summary>
/// Adds no behaviour: both Start and Update are empty.
/// </summary>
public class MapCameraFollow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
