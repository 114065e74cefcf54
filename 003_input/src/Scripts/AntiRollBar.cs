/// <summary>
/// Anti-roll bar for one axle. On each physics step it measures the suspension compression of each
/// wheel, then pushes the two sides of the body in opposite directions in proportion to the
/// difference, which resists body roll.
/// </summary>
public class AntiRollBar : UnityEngine.MonoBehaviour
{
    public UnityEngine.WheelCollider WheelL;

    public UnityEngine.WheelCollider WheelR;

    public float AntiRoll;

    public AntiRollBar ()
    {
        this.AntiRoll = 5000;
    }

    public virtual void FixedUpdate()
    {
        UnityEngine.WheelHit hit;
        float travelL = 1;
        float travelR = 1;
        bool groundedL = this.WheelL.GetGroundHit(out hit);
        if (groundedL)
            travelL = (-this.WheelL.transform.InverseTransformPoint(hit.point).y - this.WheelL.radius) / this.WheelL.suspensionDistance;
        bool groundedR = this.WheelR.GetGroundHit(out hit);
        if (groundedR)
            travelR = (-this.WheelR.transform.InverseTransformPoint(hit.point).y - this.WheelR.radius) / this.WheelR.suspensionDistance;
        // For example, travels of 0.4 and 0.6 with AntiRoll 5000 give -1000.
        float antiRollForce = (travelL - travelR) * this.AntiRoll;
        if (groundedL)
            this.GetComponent<UnityEngine.Rigidbody>().AddForceAtPosition(this.WheelL.transform.up * -antiRollForce, this.WheelL.transform.position);
        if (groundedR)
            this.GetComponent<UnityEngine.Rigidbody>().AddForceAtPosition(this.WheelR.transform.up * antiRollForce, this.WheelR.transform.position);
    }

    public virtual void Main()
    {
    }
}
