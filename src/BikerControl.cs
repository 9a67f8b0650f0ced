/*
 * Drives the player's bike through the required Bike component. Start reads saved settings and
 * upgrades, passes the rigidbody, animator, wheels, gears, RPM limits and torque to Bike, and
 * finds scene helpers by tag. setAccel, setBrake and setSteerInput do nothing until
 * setStartRace(true), and until then Update holds the bike at its start position. Each frame
 * Update sets engine pitch, camera distance and particles from the animator state and speed, and
 * runs Bike's update. FixedUpdate runs Bike's physics step and the nitro thrust.
 */
using UnityEngine;

[RequireComponent(typeof(Bike))]
[RequireComponent (typeof (Rigidbody))]
public class BikerControl : MonoBehaviour
{
	
	// bike object transforms
	public Transform bikerbody;
	public Transform biketransform;
	public Transform steerpoint;
	
	// wheel gameobject
	public GameObject frontwheel;
	public GameObject backwheel;
	public GameObject frontWheelcollider;
	public GameObject backWheelcollider;
	
	// biking variables
	public bool automatic=false;// run as normal or automatic
	public float torque=100f;
	public float brakeTorque=2000f;
	public float steerAngle=50f;
	
	// gears
	public float shiftDownRPM=1500f;
	public float shiftUpRPM=2500f;
	public float idleRPM=500f;
	/// <summary>
	/// Passed to Bike once in Start, together with the shift and idle RPM values above.
	/// </summary>
	public float[] gears={-10f,9f,6f,4.5f,3f,2.5f};
	
	// lights
	public GameObject brakelight;
	
	// sounds
	public AudioSource switchGear;
	public AudioClip acceleratesound;
	public AudioClip drivesound;
	
	// GameObjects
	public GameObject particleaccel;
	public GameObject particledrive;
	
	// player name
	public GameObject nametext;

    // colliders
    public CapsuleCollider bikecollider;
    private MeshCollider roadcollider;

	// gameobject
	public GameObject[] bikelights;
	public GameObject[] nitrosparticle;
	public Transform mapmarker;
	
    // misc
    private Bike bike;
    private Transform tr;
    private Animator bikeanimator;
    private bool enteredStartLine = false;
    private bool atStartLine = false;
    private bool isdriving = false;
	private bool startRace=false;
	private StartLightController startlightcontroller;
	
	private float accel=0f;
	private WheelCollider fwheelcollider;
	private WheelCollider bwheelcollider;
	private float laststeer;
	
	// current steer value
	public float currentsteer;

    // player animation controls
	private int bikestate;


	private BikeResetHandler bikeresethandler;


	private bool isnitro=false;
	private Quaternion frot;
	private Quaternion brot;
	private MotorCamera camfollow;
	private MotionBlur cameramotionblur;

	private float motionbluramt;
	
	private Vector3 initposition;

	private AudioSource audioSource;
	
	private TextMesh playernamemesh;

	private float sensitivity;
	
	private WrongDirectionHandler wrongdirectionhandler;
	
	private float soundspeed;
	
	
	
	
	
    void Start ()
    {
		tr = transform;
		// Saved so that Update can hold the bike here every frame until the race starts.
		initposition=tr.position;
		// The key must match the one IntroController writes on first launch. The value scales the
		// turn rate in setSteerInput.
		sensitivity=PlayerPrefs.GetFloat("sensitivty");
        startlightcontroller=GameObject.FindGameObjectWithTag("startlightcontroller").GetComponent<StartLightController>();
		cameramotionblur=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotionBlur>();
		for(int i=0;i<nitrosparticle.Length;i++){
			nitrosparticle[i].SetActive(false);
		}
		// Lifts the minimap marker to a fixed height of 600 and scales it to 50 on each axis.
		mapmarker.position=new Vector3(mapmarker.position.x,600,mapmarker.position.z);
		mapmarker.localScale=new Vector3(50,50,50);
		
		playernamemesh=nametext.GetComponent<TextMesh>();
		string plname=PlayerPrefs.GetString("alias");
		playernamemesh.text=plname;
		GetComponent<BikerRaceProperties>().bikername=plname;

		bike = GetComponent<Bike> ();
		bikeanimator = GetComponentInChildren<Animator> ();
		
		// wheel
		frot = frontWheelcollider.transform.localRotation;
		brot = backWheelcollider.transform.localRotation;
		
		fwheelcollider=frontWheelcollider.GetComponent<WheelCollider>();
		bwheelcollider=backWheelcollider.GetComponent<WheelCollider>();
		
		bike.setRigidBody(rigidbody);
		bike.setAnimator (bikeanimator);
		bike.setWheels (frontwheel, backwheel);
		bike.setWheelColliders (fwheelcollider, bwheelcollider);
		bike.setGears (gears);
		bike.setSwitchGear(switchGear);
		bike.setAutomatic (automatic);
		bike.setBikeRPM (shiftUpRPM, shiftDownRPM, idleRPM);
		
		// upgrade
		int engineupgrade=PlayerPrefs.GetInt("isengineupgrade");
		// The engine upgrade adds ten percent, so the default 100 becomes 110. It must run before
		// setTorque below, which passes the value to Bike.
		if(engineupgrade==1){
			torque=torque+0.1f*torque;
		}
		int nitrofullupgrade=PlayerPrefs.GetInt("isnitrofull");
		if(nitrofullupgrade==1){
			bike.setNitrolevel(100);
		}
		
		bike.setTorque(torque,brakeTorque);

		
		// bike resethandler
		bikeresethandler=GameObject.FindGameObjectWithTag("bikeresethandler").GetComponent<BikeResetHandler>();
		
		// wrong direction handler
		wrongdirectionhandler=GameObject.FindGameObjectWithTag("wrongdirectionhandler").GetComponent<WrongDirectionHandler>();
		
		
		// camera
		camfollow=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotorCamera>();
		
		
		// sound
		audioSource=GetComponent<AudioSource>();
		float sound=PlayerPrefs.GetFloat("sound");
		audioSource.volume=sound;
		audioSource.Play();	
    }
	
	void Update(){
		
		wrongdirectionhandler.checkDirection(tr);
		
		bikestate=bike.animatorstate(0);
		
		// The state from animator layer 0 picks the branch. The code treats 5 as idle and 1 as
		// driving, and any other state only hides the acceleration particles.
		if(bikestate==5){
			// idle state show particleaccel
			bike.setVelocity(Vector3.zero);
			particleaccel.SetActive(true);
			if(audioSource!=null){
				// Idle pitch follows RPM. A motor RPM of 4500 drops to 2500 after the offset, and
				// (2500-500)/(2500-500)=1 gives pitch 2, clamped to 1..10.
				float motorRPM = bike.getMotorRPM()-2000;
				float soundpitch=Mathf.Clamp(1+((motorRPM - idleRPM) / (shiftUpRPM - idleRPM)),1,10);
				audioSource.pitch=soundpitch;
				
				float sound=PlayerPrefs.GetFloat("sound");
				// Volume moves toward the saved sound setting by 0.02 per frame, so a changed
				// setting fades in.
				audioSource.volume=Mathf.MoveTowards(audioSource.volume,sound,0.02f);
				
			}
		}else if(bikestate==1){
			// driving state
			if(audioSource!=null){
				float motorRPM = bike.getMotorRPM()-3500;
				
				
				// While driving, pitch follows smoothed speed. A speed of 300 gives 0.5, so pitch
				// settles at 1.5 (capped at 1.87), or at 1.75 with nitro (capped at 3).
				soundspeed=Mathf.Lerp(soundspeed,getSpeed()/600,Time.deltaTime*4.5f);
				
				float soundpitch=0;
				if(!isnitro){
					soundpitch=Mathf.Clamp(1+soundspeed,1,1.87f);
				}else{
					soundpitch=Mathf.Clamp(1+soundspeed*1.5f,1,3);
				}
				
				audioSource.pitch=soundpitch;
				
				float sound=PlayerPrefs.GetFloat("sound");
				audioSource.volume=Mathf.MoveTowards(audioSource.volume,sound,0.02f);
				

				
			}
			
			// increase cameraposition
			if(isnitro){
				// The camera sits at 5 under nitro, at 4 while the last steer input is within
				// ±0.2, and at 3 in sharper turns.
				camfollow.targetdistance=5;
				
			}else if(laststeer>-0.2 && laststeer<0.2){
				camfollow.targetdistance=4;
				
			}else{
				camfollow.targetdistance=3;
				
			}
			
			// hide brake lights
			for(int l=0;l<bikelights.Length;l++){
				bikelights[l].SetActive(false);
			}
			
			
			

		}else{
			// hide particleaccel
			particleaccel.SetActive(false);
			
		}
		
		// Bike's per-frame update and the Velocity parameter run only after the race starts.
		// Before that the position is reset each frame.
		if(startRace){
			bike.update ();
			bike.setAnimatorFloat ("Velocity", bike.getVelocity ().magnitude);
		}else{
			tr.position=initposition;
		}
		
		// Below speed 2 the velocity is snapped to zero and the drive particles are hidden.
		if(bike.getVelocity().magnitude<2){
			bike.setVelocity(Vector3.zero);
			particledrive.SetActive(false);
		}else{
			particledrive.SetActive(true);
		}
		

	}
	

    // Physics and wheel control are in FixedUpdate

    void FixedUpdate ()
    {
		if(startRace){
	        bike.fixedupdate();
			
			
			// Thrust needs the nitro flag and more than 0.5 nitro. setNitro only changes Bike's
			// target level, so the boost lasts until Bike reports 0.5 or less.
			if(isnitro && bike.getNitroLevel()>0.5f){
				cameramotionblur.enabled=true;
				motionbluramt=0.5f;
				// A force of 2500 along the bike's negative forward axis, applied on each physics
				// step while boosting.
				rigidbody.AddForce(-tr.forward*2500);
				for(int i=0;i<nitrosparticle.Length;i++){
					nitrosparticle[i].SetActive(true);
				}
				
			}else{
				cameramotionblur.enabled=false;
				for(int i=0;i<nitrosparticle.Length;i++){
					nitrosparticle[i].SetActive(false);
				}
			}
			// Blur eases toward motionbluramt at a rate of 2 per second. The blur component is
			// enabled only while boosting.
			cameramotionblur.blurAmount=Mathf.Lerp(cameramotionblur.blurAmount,motionbluramt,2 * Time.deltaTime);
			
		}//if startRace
		

		// Restores the wheel collider transforms to the local rotations captured in Start after
		// every physics step, whether or not the race has started.
		frontWheelcollider.transform.localRotation=frot;
		backWheelcollider.transform.localRotation=brot;
		
		
    }


	
	/// <summary>
	/// Only a change from false to true is applied. Once StartGame is true, later calls leave it
	/// set.
	/// </summary>
	public void setStartGame(bool val){
		bool startgame=bikeanimator.GetBool("StartGame");
		if(!startgame){
			bikeanimator.SetBool ("StartGame",val);
		}
	}

    public void setAccel (float accel)
    {
		if(startRace){
        	bike.setAccel (accel);
		}
    }

    /// <summary>
    /// Only the brake light is switched here. The brake flag is not passed to Bike.
    /// </summary>
    public void setBrake (bool brake)
    {
		if(startRace){
        	brakelight.SetActive (brake);
		}
    }

    public void setSteerInput (float steer)
    {
		if(startRace){
			// calculate steer based on speed
			float curvelocity=bike.getVelocity().magnitude;
			// Steering speed factor: below 20 it becomes 120, strictly between 20 and 30 it
			// becomes 20, and at exactly 20 or from 30 up the real speed is used.
			if(curvelocity<20){
				curvelocity=120;
			}else if(curvelocity>20 && curvelocity<30){
				curvelocity=20;
			}
			
        	// Degrees per frame = steerAngle*steer*deltaTime*factor*sensitivity/190. With 50, 0.5,
        	// 0.02 s, factor 120 and sensitivity 2, this is about 0.63 degrees around steerpoint.
        	biketransform.RotateAround (steerpoint.position, Vector3.up, steerAngle*steer*Time.deltaTime*curvelocity*sensitivity/190);
			// The animator lean reverses and scales the input and clamps it unevenly. Steer 0.5
			// gives -0.75, which is clamped to -0.6.
			currentsteer=Mathf.Clamp(-steer*1.5f,-0.6f,0.8f);
			bike.setAnimatorFloat ("Steer",currentsteer);
			laststeer=steer;
		}
    }

   public void setStartRace(bool val){
		startRace=val;
		bike.setAnimatorBool ("StartRace",val);
	}
	
	
	public bool getStartRace(){
		return startRace;
	}

	
	public void reachedStartLine(){
		enteredStartLine = true;
	}
	
	public float getSpeed(){
		return bike.getSpeed();
	}
	
	public int getCurrentGear(){
		return bike.getCurrentGear();
	}
	
	
	public float getMotorRPM(){
		return bike.getMotorRPM();
	}

	public float getNitroLevel(){
		return bike.getNitroLevel();
	}
	
	public void resetbike(){
		bikeresethandler.resetbike(tr);
	}
	
	public void setNitro(bool val){
		isnitro=val;
		// Bike's target nitro level is 0 while boosting and 100 otherwise.
		if(isnitro){
			bike.setTargetNitro(0);
		}else if(!isnitro){
			bike.setTargetNitro(100);
		}
	}
}
