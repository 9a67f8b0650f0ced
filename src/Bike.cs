using UnityEngine;

/// <summary>
/// The bike's engine, gearbox, wheels and nitro, driven by BikerControl. The torque goes through the
/// current gear's ratio to the back wheel; gears change by themselves between shiftDownRPM and
/// shiftUpRPM. MotorAnimation reads speed, currentGear, groundHit and isparking.
/// </summary>
public class Bike : MonoBehaviour {

	[HideInInspector]
	public float speed;
	[HideInInspector]
	public int currentGear=1;
	[HideInInspector]
	public bool groundHit=true;
	[HideInInspector]
	public bool isparking;
	
	private Rigidbody rb;
	private Animator animator;
	private GameObject frontwheel;
	private GameObject backwheel;
	private WheelCollider fwheelcollider;
	private WheelCollider bwheelcollider;
	private float[] gears;
	private AudioSource switchGear;
	private bool automatic;
	
	private float shiftUpRPM;
	private float shiftDownRPM;
	private float idleRPM;
	private float motorRPM;
	
	private float torque;
	private float brakeTorque;
	private float accel;
	
	// nitro drains while held and refills after
	private float nitrolevel=0;
	private float targetnitro=100;
	private float nitrodrain=25f;
	private float nitrorefill=10f;

	public void setRigidBody(Rigidbody rb){
		this.rb=rb;
	}
	
	public void setAnimator(Animator animator){
		this.animator=animator;
	}
	
	public void setWheels(GameObject frontwheel, GameObject backwheel){
		this.frontwheel=frontwheel;
		this.backwheel=backwheel;
	}
	
	public void setWheelColliders(WheelCollider fwheelcollider, WheelCollider bwheelcollider){
		this.fwheelcollider=fwheelcollider;
		this.bwheelcollider=bwheelcollider;
	}
	
	public void setGears(float[] gears){
		this.gears=gears;
	}
	
	public void setSwitchGear(AudioSource switchGear){
		this.switchGear=switchGear;
	}
	
	// automatic: the bike rides with the throttle held open
	public void setAutomatic(bool automatic){
		this.automatic=automatic;
	}
	
	public void setBikeRPM(float shiftUpRPM, float shiftDownRPM, float idleRPM){
		this.shiftUpRPM=shiftUpRPM;
		this.shiftDownRPM=shiftDownRPM;
		this.idleRPM=idleRPM;
		motorRPM=idleRPM;
	}
	
	public void setNitrolevel(float nitrolevel){
		this.nitrolevel=nitrolevel;
	}
	
	public void setTorque(float torque, float brakeTorque){
		this.torque=torque;
		this.brakeTorque=brakeTorque;
	}
	
	public void setTargetNitro(float targetnitro){
		this.targetnitro=targetnitro;
	}
	
	public void setAccel(float accel){
		this.accel=accel;
	}
	
	public void setVelocity(Vector3 velocity){
		rb.velocity=velocity;
	}
	
	public void setAnimatorFloat(string name, float value){
		animator.SetFloat(name,value);
	}
	
	public void setAnimatorBool(string name, bool value){
		animator.SetBool(name,value);
	}
	
	/// <summary>
	/// 1 once the bike rides after StartRace, 5 while it waits at the start after StartGame, else 0.
	/// </summary>
	public int animatorstate(int layer){
		if(animator.GetBool("StartRace")){
			return 1;
		}else if(animator.GetBool("StartGame")){
			return 5;
		}
		return 0;
	}
	
	public void update(){
		speed=getSpeed();
		groundHit=bwheelcollider.isGrounded;
		isparking=speed<=2 && accel<=0;
		
		// the wheels turn with the speed
		float wheelturn=bwheelcollider.rpm*6*Time.deltaTime;
		frontwheel.transform.Rotate(wheelturn,0,0);
		backwheel.transform.Rotate(wheelturn,0,0);
	}
	
	public void fixedupdate(){
		motorRPM=Mathf.Max(idleRPM,Mathf.Abs(bwheelcollider.rpm*gears[currentGear]));
		if(motorRPM>shiftUpRPM && currentGear<gears.Length-1){
			currentGear++;
			switchGear.Play();
		}else if(motorRPM<shiftDownRPM && currentGear>1){
			currentGear--;
			switchGear.Play();
		}
		
		float throttle=automatic ? 1 : accel;
		bwheelcollider.motorTorque=torque*gears[currentGear]*throttle;
		float brake=throttle<=0 ? brakeTorque : 0;
		fwheelcollider.brakeTorque=brake;
		bwheelcollider.brakeTorque=brake;
		
		nitrolevel=Mathf.MoveTowards(nitrolevel,targetnitro,(targetnitro<nitrolevel ? nitrodrain : nitrorefill)*Time.deltaTime);
	}
	
	public Vector3 getVelocity(){
		return rb.velocity;
	}
	
	// km/h
	public float getSpeed(){
		return rb.velocity.magnitude*3.6f;
	}
	
	public int getCurrentGear(){
		return currentGear;
	}
	
	public float getMotorRPM(){
		return motorRPM;
	}
	
	public float getNitroLevel(){
		return nitrolevel;
	}
}
