/*
 * Places a tire-slip object at a wheel's ground contact while the wheel slips hard. It keeps one
 * instance at a time and moves it along with the contact point.
 */
using UnityEngine;

public class WheelSlip : MonoBehaviour {


    public WheelCollider wheelCollider;
    private WheelHit hit;
    public GameObject tireSlip;
    private GameObject aTireSlip;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!wheelCollider.GetGroundHit(out hit))
        {
            aTireSlip = null;
            return;
        }

        // Slip above 4 in either direction on either axis counts. When grip returns or the wheel
        // leaves the ground, only the reference is cleared, so the next slip creates a new
        // instance.
        if (Mathf.Abs(hit.sidewaysSlip) > 4 || Mathf.Abs(hit.forwardSlip) > 4)
        {
            if (aTireSlip == null)
            {
                aTireSlip = Instantiate(tireSlip, hit.point, Quaternion.identity) as GameObject;
            }
            else
            {
                aTireSlip.transform.position = hit.point;
            }
            
        }
        else
        {
            aTireSlip = null;
        }


    }
}
