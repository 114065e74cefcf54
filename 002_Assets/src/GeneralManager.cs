/*
 * Tracks one race's results in the LeagueData on its own object and pays the player's prize.
 * onStartArcadeRace seeds raceResults with every standing at time -1 and loads the scene, and
 * onCarFinished stores finish times by name. onRaceOver fills in times on demolition levels, sorts
 * the results and finds the human's place. It then adds the prize to PlayerCash and, in arcade
 * mode, passes the place to ArcadeData.
 */
using UnityEngine;

public class GeneralManager : MonoBehaviour
{
    public GUIStyle myStyle = new GUIStyle();
    public GUIStyle myTextStyle = new GUIStyle();
    public GUIStyle myGridStyle = new GUIStyle();
    public ArcadeData arcadeData;
    public bool isArcadeMode;
    public bool showLeagueOver;
    public int leaugePos;
    private LeagueData leagueData;

    void Awake()
    {
        arcadeData = GetComponent<ArcadeData>();
        leagueData = GetComponent<LeagueData>();
    }

    public void onStartArcadeRace(string scene)
    {
        isArcadeMode = true;
        // The level's points from before this race are kept here, because onRaceOver lowers the
        // prize by them.
        leagueData.arcadePrevPoints = arcadeData.levels[arcadeData.racingLevel].points;
        leagueData.raceResults = new RaceResults[leagueData.standings.Length];
        for(int i = 0; i < leagueData.standings.Length; i++)
        {
            leagueData.raceResults[i] = new RaceResults(leagueData.standings[i].name, -1);
        }
        Application.LoadLevel(scene);
    }

    public void onCarFinished(string name, float time)
    {
        foreach(RaceResults result in leagueData.raceResults)
        {
            if(result.name.CompareTo(name) == 0)
            {
                result.time = time;
            }
        }
    }

    public void onRaceOver(float time)
    {
        //demolition and deliver: the opponents' places are the level's times
        if(arcadeData.inDemolitionMode())
        {
            // j counts only opponents, so the second non-human entry gets getLevelTimes(1),
            // wherever the human sits in the array.
            int j = 0;
            foreach(RaceResults result in leagueData.raceResults)
            {
                if(result.name.CompareTo(leagueData.humanPlayerName) == 0)
                {
                    result.time = time;
                }
                else
                {
                    result.time = arcadeData.getLevelTimes(j);
                    j++;
                }
            }
        }
        System.Array.Sort(leagueData.raceResults, new RaceResultsComparer());
        int place = 1;
        // This walks the sorted array from place 1. The human's name must be present, or the index
        // passes the end and throws.
        while(leagueData.raceResults[place - 1].name.CompareTo(leagueData.humanPlayerName) != 0)
        {
            place++;
        }

        //prize as the results screen shows it, less the bonus for points already won
        int bonus = 0;
        if(leagueData.arcadePrevPoints == 3)
        {
            bonus = 200;
        }
        else if(leagueData.arcadePrevPoints == 2)
        {
            bonus = 400;
        }
        else if(leagueData.arcadePrevPoints == 1)
        {
            bonus = 700;
        }
        int[] prizes = new int[]{700, 400, 200, 0};
        // For example, second place with 1 point already won gives 400 - 700 = -300, which is
        // raised to 0, and first place with 2 points gives 700 - 400 = 300. Only places 1 to 4
        // have an entry in prizes.
        int prize = prizes[place - 1] - bonus;
        if(prize < 0)
        {
            prize = 0;
        }
        PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + prize);

        if(isArcadeMode)
        {
            arcadeData.updateDataAfterRace(place);
        }
    }
}
