/*
 * Each frame, makes a visible wheel follow its WheelCollider: height from the suspension contact,
 * steering yaw on the holder and spin on the model.
 */
using UnityEngine;

public class WheelSuspension : MonoBehaviour {

    public WheelCollider wheelCollider;
    public GameObject wheelModel;
    public GameObject wheelHolder;

    private float previousYpos;
    private float wheelInitialRotationY;

    private void Start()
    {
        previousYpos = wheelModel.transform.localPosition.y;
        wheelInitialRotationY = wheelModel.transform.localEulerAngles.y;
    }

	void Update () {

        susspensionWork();
        SteerRotation();
        RotateWheel();

    }


    private void SteerRotation()
    {
        // Only the holder's y angle is replaced, so the model can keep rolling about its own axis
        // underneath.
        wheelHolder.transform.localEulerAngles = new Vector3(
            wheelHolder.transform.localEulerAngles.x, wheelCollider.steerAngle, wheelHolder.transform.localEulerAngles.z);
    }

    private void RotateWheel()
    {
        // rpm × 2π / 60 gives radians per second, and multiplying by deltaTime gives this frame's
        // angle; RotateAroundLocal takes the angle in radians.
        float rotateSpeed = wheelCollider.rpm * 2*Mathf.PI * Time.deltaTime / 60.0f;


        wheelModel.transform.RotateAroundLocal(Vector3.right, rotateSpeed);



    }


    private void susspensionWork()
    {
        WheelHit hitWheel;

        if (wheelCollider.GetGroundHit(out hitWheel))
        {
            // Height of the contact point relative to the collider's centre along world up;
            // without ground contact the model hangs at the full suspension distance.
            float dottedValue = Vector3.Dot(hitWheel.point - wheelCollider.transform.position, Vector3.up);
            Vector3 vec = new Vector3(0, dottedValue + 2.0f * wheelCollider.radius, 0);
            wheelModel.transform.localPosition = vec;
        }else
        {
            Vector3 vec = new Vector3(0, 0 - wheelCollider.suspensionDistance, 0);
            wheelModel.transform.localPosition = vec;
        }
        
    }

    private void steer()
    {
    }
}
