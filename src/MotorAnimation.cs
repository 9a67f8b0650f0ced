/*
 * Picks a rider animation on each physics step from the Bike state and the device tilt. Awake
 * caches the clip names, so every clip it reads must be assigned. When parking, it plays back. In
 * gear above speed 20 and on the ground, the tilt picks right, left or ride. In gear between 2 and
 * 20, it plays ride. In neutral, it plays back, and at speed 2 or less it plays stand.
 */
using UnityEngine;

public class MotorAnimation : MonoBehaviour {
	public Transform player;
	public Animations animations;
	Bike bikeScript;
	Animation playeranimation;
	
	string right, left, ride, back, stand;
	
	
	
	[System.Serializable]
	public class Animations
	{
		public AnimationClip stand;
		public AnimationClip ride;
		public AnimationClip right;
		public AnimationClip left;
		public AnimationClip back;
		public AnimationClip jump;
	}
	
	void Awake()
	{
		bikeScript = transform.GetComponent<Bike>();
		playeranimation = player.animation;
		right=animations.right.name;
		left = animations.left.name;
		ride = animations.ride.name;
		back = animations.back.name;
		stand = animations.stand.name;
	}
	
	void FixedUpdate()
	{
		float playerTilt=0f;
		float acceleratorPressure=0f;
		float accelValue = Input.acceleration.x;
		// Tilts within ±0.08 count as level, so small shakes keep the ride animation.
		if (accelValue > -0.08f && accelValue < 0.08f) {
			accelValue = 0;
		}
		// The tilt is scaled by 5 and clamped, so 0.3 becomes 1.5 and then 0.5. Only the sign is
		// used below.
		acceleratorPressure = accelValue*5;
		playerTilt =Mathf.Clamp(acceleratorPressure, -0.5f, 0.5f);
		
		if(bikeScript.isparking){
			playeranimation.CrossFade(back, 0.5f);
		}
		else{
			if(bikeScript.speed>2)
			{
				if(bikeScript.currentGear!=0)
				{
					if(bikeScript.speed>20)
					{
						// In the air at high speed, no crossfade starts, so the current animation
						// keeps playing.
						if(bikeScript.groundHit) 
						{
							if(playerTilt>0)
							{
								playeranimation.CrossFade(right,0.5f);
							}
							else if(playerTilt<0)
							{
								playeranimation.CrossFade(left,0.5f);
							}
							else
							{
								playeranimation.CrossFade(ride,0.5f);
							}
						}
					}
					else
					{
						playeranimation.CrossFade(ride,0.5f);
					}
				}
				else
				{
					if(bikeScript.speed>0)
					{
						playeranimation.CrossFade(back,0.5f);
					}
				}
			}
			else
			{
				playeranimation.CrossFade(stand,0.5f);
			}
		}
	}
}
