/*
 * Drives a flipper through its HingeJoint2D motor. Any trigger entry sets the motor to upForce and
 * plays a sound. After UP_TIME seconds the motor goes back to downForce.
 */
using UnityEngine;

public class FlipperScript : MonoBehaviour {

	private HingeJoint2D joint;
	private JointMotor2D motor;

	/// <summary>
	/// These values are written as the motor's speed, not applied as a force.
	/// </summary>
	public int upForce = -2500;
	public int downForce = 1000;
	public const float UP_TIME = 0.35f; 

	private float upTime;
	private bool isUp;

	void Start(){
		joint = GetComponent<HingeJoint2D>();
		applyForceToMotor(downForce);
	}

	void Update(){
		if (isUp){
			upTime -= Time.deltaTime;
			if (upTime < 0){
				isUp = false;
				applyForceToMotor(downForce);
			}
		}
	}

	/// <summary>
	/// Entering again while the flipper is up re-applies upForce. It does not restart the timer or
	/// replay the sound.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision){		
		applyForceToMotor(upForce);
		if (!isUp){
			upTime = UP_TIME; 
			isUp = true;

			MusicManager.getInstance().PlaySingle( MusicManager.getInstance().flipper );
		}
	}

	private void applyForceToMotor(int force){

		// JointMotor2D is a struct, so it must be copied, changed and assigned back for the joint
		// to see the new speed.
		motor = joint.motor;
		motor.motorSpeed = force;
		joint.motor = motor;
	}
}
