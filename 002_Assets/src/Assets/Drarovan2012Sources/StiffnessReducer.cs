/*
 * Each frame sets the sideways friction stiffness of all four wheel colliders from the car's
 * speed. It starts from a copy of the front-left wheel's curve, so the curve's other settings
 * carry over.
 */
using UnityEngine;

public class StiffnessReducer : MonoBehaviour {
	
	
	public GameObject car;
	
	public WheelCollider WheelColliderFRight;
	public WheelCollider WheelColliderFLeft;
	public WheelCollider WheelColliderRRight;
	public WheelCollider WheelColliderRLeft;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
			// WheelFrictionCurve is a struct, so this is a copy, and the edit takes effect only
			// when it is assigned back below.
			WheelFrictionCurve fsides =  WheelColliderFLeft.sidewaysFriction;
			
			Vector3 velocity = car.transform.rigidbody.velocity;
			if(velocity.magnitude > 15)
			{
				float speedValue = car.transform.rigidbody.velocity.magnitude;
				if(speedValue > 80)
				{
					speedValue = 80;
				}
				
				
				// Stiffness falls as speed rises, with speed capped at 80. At 15 it is 1.5/19,
				// about 0.079, and at 80 it is 1.5/110, about 0.0136.
				float stiffness = 1.5f /  (1.4f * speedValue - 2);
	
				
				
				fsides.stiffness = stiffness;
			}else
			{
				
				fsides.stiffness = 0.6f;
			}
			
			
			WheelColliderFRight.sidewaysFriction = fsides;
			WheelColliderFLeft.sidewaysFriction = fsides;
			WheelColliderRRight.sidewaysFriction = fsides;
			WheelColliderRLeft.sidewaysFriction = fsides;
		
	}
}
