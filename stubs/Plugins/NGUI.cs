// Stand-in for the NGUI widget kit: the widgets keep what the scripts set, and the example shows it.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class UIImageButton : MonoBehaviour {
	public bool isEnabled = true;
}
