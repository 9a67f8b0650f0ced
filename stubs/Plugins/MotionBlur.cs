// Stand-in for the camera's motion blur image effect: it keeps whether it is on and how strong, and draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour {
	public float blurAmount;
}
