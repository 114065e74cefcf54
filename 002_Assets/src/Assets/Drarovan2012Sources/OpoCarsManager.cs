/*
 * Names each opponent car after a league opponent and saves the current arcade level's car type
 * for it in PlayerPrefs on Awake, then on Start hands every car to an OpoGasManager, which is
 * ticked each frame and gets slow-down and speed-up requests by car name.
 */
using UnityEngine;

public class OpoCarsManager : MonoBehaviour {

	public GameObject[] opoCars;
	private OpoGasManager gasManager;

	// Names the opponent cars after the league's opponents, with the level's car types
	void Awake () {
		GameObject menu = GameObject.Find ("menu");
		LeagueData myData = menu.GetComponent<LeagueData>();
		ArcadeData arcadeData = menu.GetComponent<ArcadeData>();
		int j = 0;
		for(int i = 0; i < myData.standings.Length && j < opoCars.Length; i++)
		{
			// The human player is skipped without using up a car, so j moves on only for
			// opponents.
			if(myData.standings[i].name.CompareTo(myData.humanPlayerName) == 0)
			{
				continue;
			}
			opoCars[j].name = "inRaceCar" + myData.standings[i].name;
			PlayerPrefs.SetInt("OpoCar" + opoCars[j].name, arcadeData.levels[arcadeData.racingLevel].cars[j]);
			j++;
		}
	}

	void Start () {
		gasManager = new OpoGasManager();
		gasManager.Start();
		foreach(GameObject car in opoCars)
		{
			gasManager.addCar(car);
		}
	}

	void Update () {
		gasManager.update();
	}

	public void slowDown(string name)
	{
		gasManager.slowDown(name);
	}

	public void speedUp(string name)
	{
		gasManager.speedUp(name);
	}
}
