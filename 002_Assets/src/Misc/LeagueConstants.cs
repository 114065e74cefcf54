/*
 * Builds a fixed table of leagues and a pool of player names at startup. DontDestroyOnLoad keeps
 * the component and this data alive across scene loads.
 */
using UnityEngine;

public class LeagueConstants : MonoBehaviour
{
	public PredefinedLeague[] leagues;
	public string[] playerNames;

    void Start()
    {
		DontDestroyOnLoad(this);
		setPlayerNames();
		// Ten slots, but only indices 0–6 are filled below; slots 7–9 stay null.
		leagues = new PredefinedLeague[10];
		setLeague0();
		setLeague1();
		setLeague2();
		setLeague3();
		setLeague4();
		setLeague5();
		setLeague6();
    }

    void Update()
    {
    }

	/// <summary>
	/// Every league has four players, and racesNumber equals the length of races. A league may list
	/// the same race twice, as the last one does with RaceGrass3.
	/// </summary>
	void setLeague0()
	{
		leagues[0] = new PredefinedLeague();
		leagues[0].leagueName = "Beginner entry leauge";
		leagues[0].playersNumber = 4;
		leagues[0].racesNumber = 3;
		leagues[0].races = new string[]{"RaceGrass1","RaceDust2","RaceGrass4"};
	}
	void setLeague1()
	{
		leagues[1] = new PredefinedLeague();
		leagues[1].leagueName = "Beginners competion leauge";
		leagues[1].playersNumber = 4;
		leagues[1].racesNumber = 3;
		leagues[1].races = new string[]{"RaceDust2","RaceSnow1","RaceGrass2"};
	}
	void setLeague2()
	{
		leagues[2] = new PredefinedLeague();
		leagues[2].leagueName = "Intermediate leauge";
		leagues[2].playersNumber = 4;
		leagues[2].racesNumber = 4;
		leagues[2].races = new string[]{"RaceGrass3","RaceDust1","RaceGrass2","RaceSnow1"};
	}
	void setLeague3()
	{
		leagues[3] = new PredefinedLeague();
		leagues[3].leagueName = "ATV leauge";
		leagues[3].playersNumber = 4;
		leagues[3].racesNumber = 4;
		leagues[3].races = new string[]{"RaceGrass3","RaceSnow2","RaceDust1","RaceGrass1"};
	}
	void setLeague4()
	{
		leagues[4] = new PredefinedLeague();
		leagues[4].leagueName = "ATV racer leauge";
		leagues[4].playersNumber = 4;
		leagues[4].racesNumber = 4;
		leagues[4].races = new string[]{"RaceGrass2","RaceSnow1","RaceDust3","RaceGrass3"};
	}
	void setLeague5()
	{
		leagues[5] = new PredefinedLeague();
		leagues[5].leagueName = "Pro league";
		leagues[5].playersNumber = 4;
		leagues[5].racesNumber = 5;
		leagues[5].races = new string[]{"RaceSnow2","RaceGrass4","RaceDust2","RaceSnow1","RaceGrass1"};
	}
	void setLeague6()
	{
		leagues[6] = new PredefinedLeague();
		leagues[6].leagueName = "The Great ATV Champions leauge";
		leagues[6].playersNumber = 4;
		leagues[6].racesNumber = 6;
		leagues[6].races = new string[]{"RaceGrass3","RaceSnow2","RaceDust3","RaceGrass3","RaceSnow1","RaceDust1"};
	}
	/// <summary>
	/// Thirty entries, with one name appearing twice.
	/// </summary>
	void setPlayerNames()
	{
		playerNames = new string[] {"Tomy","Helen","Frank","Speedy",
		"Clark","Oskar","Miley","Bob","Gorgeous Sam","Henig","Karl",
		"Oyvind","Lucas","Jakub","Mark","Hard Tim","Nina","Crazy Nel","Madman","Cruel lady",
		"Odrey","G-boy","Ann","Kate","Garry","Major Major","Alie in the wheat","Ice","Garry","Sweety Kitty"};
	}
}
