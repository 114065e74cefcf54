/*
 * Reports each car entering this trigger to the InRaceManager on the Finish object, together with
 * a checkpoint number parsed from this object's name.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {

    private GeneralManager generalManager;
    private InRaceManager inRaceManager;

    private int id;

    // Use this for initialization
    void Start () {
        GameObject finishHolder = GameObject.Find("Finish");
        inRaceManager = finishHolder.GetComponent<InRaceManager>();
        // The name must hold an integer from its eleventh character onward, or Start throws.
        string newName = name.Substring(10);
        id = int.Parse(newName);
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnTriggerEnter( Collider other )
    {
        if ( !other.name.StartsWith("inRaceCar") ) return;
        inRaceManager.checkpointEvent(other.name, id);


    }

}
