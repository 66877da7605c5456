/*
 * Turns a carousel hinge when clicked by adding torque about its local Y axis; SpinHinge instead
 * drives the hinge with a free-spinning motor.
 */
using UnityEngine;

public class UICarouselArrowSpin : MonoBehaviour
{
	public HingeJoint hinge;
	public float mForce = 100;
	public float mTargetVelocity = 90;
	
	public void OnClick()
	{
		TorqueHinge();
	}
	public void SpinHinge() {
		hinge.useMotor = true;
		
		JointMotor motor = new JointMotor();
		motor.force = mForce;
		motor.targetVelocity = mTargetVelocity;
		motor.freeSpin = true;
		
		hinge.motor = motor;
	}
	public void TorqueHinge(){
		hinge.rigidbody.AddRelativeTorque(0,mForce,0);
	}
}
