using UnityEngine;

public class InputController : MonoBehaviour {

	// bikercontrol
	private BikerControl bikercontrol;

	// Sensitivity
	private float sensH=3.0F;
	private float sensV=3.0F;
	private float smooth=0.5F;
	
	// Zero-reading
	private float zeroAc;

	// Most recent values
	private float curAc;
	
	// movement params
	private float h;
	private float v;
	
	// misc
	private int screenwidth;
	private int screenheight;
	
	private float accel;
	private float toaccel;
	
	private bool brake;
	
	
	private bool isnitro=false;

	// Use this for initialization
	void Start () {
		
		
		screenwidth=Screen.width;
		screenheight=Screen.height;
		
		bikercontrol=GameObject.FindGameObjectWithTag("playerbike").GetComponent<BikerControl>();
		
		ResetAxes();
		toaccel=1;
	}
	

	// Automatic recalibration
	public void ResetAxes() {
		Vector3 acceleration=Input.acceleration;
		
		// Clamp acceleration vector to unit sphere
		if (acceleration.sqrMagnitude>1){
			acceleration.Normalize();
		}
		
		// Store as zero-reading
		zeroAc=acceleration.x;
		
		curAc=0;
	}
	
	// Update is called once per frame
	void Update () {
		
		checkforGameStart();
		
	}
	
	// checking for game start
	private void checkforGameStart(){
		int fingerCount = 0;
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
				fingerCount++;
			}
			if(fingerCount>0){
				
				float x=touch.position.x;
				float y=touch.position.y;
				
				// A touch in the lower-left quarter brakes. Every branch sets acceleration to 1,
				// and the last touch examined decides brake.
				if(x<(screenwidth/2f) && y<(screenheight/2f)){
					toaccel=1;
					brake=true;
				}else{
					toaccel=1;
					brake=false;
				}
			}else{
				toaccel=1;
				brake=false;
			}
			
		}
		
		if(!brake){
			// Acceleration eases toward 1 at a rate of 1.5 per second; braking drops it to 0 at
			// once.
			accel=Mathf.Lerp(accel,toaccel,Time.deltaTime*1.5f);
		}else{
			accel=0;
		}
		
		// Smooth with time
		curAc=Mathf.Lerp(curAc,Input.acceleration.x-zeroAc,Time.deltaTime/smooth);
		
		// Set moving axes
		h=Mathf.Clamp(curAc*sensH,-1,1);
		
		// BikerControl ignores all three calls until the race has started.
		bikercontrol.setSteerInput(h);
		bikercontrol.setAccel(accel);
		bikercontrol.setBrake(brake);
	}
	
	public void setNitro(bool val){
		isnitro=val;
		
		bikercontrol.setNitro(val);
	}
}
