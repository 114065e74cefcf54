using UnityEngine;

public class Waypoint : MonoBehaviour {

    private int id;

	// Use this for initialization
	void Start () {
        string str = this.name.Substring(8);
        id = int.Parse(str);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(!other.name.StartsWith("inRaceCar")){
            return;
        }
        Steer steer = other.GetComponent<Steer>();

        if(steer == null) {
            return;
        }

        steer.waypointReached(this.id);
    }
}
