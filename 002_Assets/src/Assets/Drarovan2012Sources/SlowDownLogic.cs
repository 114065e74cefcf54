/*
 * Trigger volume that asks the OpoCarsManager on the OpoCarsManagerHolder object to slow each car
 * entering it and to speed it up again on exit, passing the car's object name. The human player's
 * car is skipped both ways. Its object name is inRaceCar plus the name read from LeagueData on the
 * menu object at Start.
 */
using UnityEngine;

public class SlowDownLogic : MonoBehaviour {

	private string humanPlayer;
	private GameObject menu, gasManagerObject;
	
	// Use this for initialization
	void Start () {
		
		menu = GameObject.Find ("menu");
		gasManagerObject = GameObject.Find("OpoCarsManagerHolder");
		LeagueData myData = menu.GetComponent<LeagueData>();
		humanPlayer = myData.humanPlayerName;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		// A result of zero means the names match. Any other collider, car or not, is passed on.
		if(other.gameObject.name.CompareTo("inRaceCar" + humanPlayer) == 0)
		{
			return;
		}
		
		
		OpoCarsManager gasManager = gasManagerObject.GetComponent<OpoCarsManager>();
		gasManager.slowDown( other.gameObject.name);
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name.CompareTo("inRaceCar" + humanPlayer) == 0)
		{
			return;
		}
		OpoCarsManager gasManager = gasManagerObject.GetComponent<OpoCarsManager>();
		gasManager.speedUp( other.gameObject.name);
		
	}
}
