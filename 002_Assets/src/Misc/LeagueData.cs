/*
 * Keeps the current league: settings copied from a LeagueConstants entry and a standings table at
 * 0 points, with the human first and the rest drawn at random from playerNames. Start loads the
 * player name and league id from PlayerPrefs, reset restarts league 0, and startLeague saves the
 * id it was given.
 */
using UnityEngine;

public class LeagueData : MonoBehaviour
{
	public string humanPlayerName;
	public int LeagueId;
	public string leagueName;
	public int NumberOfPlayers;
	public int NumberOfRaces;
	public int CurrentRace;
	public PlayerStandings[] standings;
	public RaceResults[] raceResults;
	public int arcadePrevPoints;

	void Start()
	{
		humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
		startLeague(PlayerPrefs.GetInt("LeagueId"));
	}

	public void reset()
	{
		humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
		startLeague(0);
	}

	public void startLeague(int id)
	{
		LeagueConstants leagueConstants = GetComponent<LeagueConstants>();
		PredefinedLeague league = leagueConstants.leagues[id];
		LeagueId = id;
		leagueName = league.leagueName;
		NumberOfPlayers = league.playersNumber;
		NumberOfRaces = league.racesNumber;
		CurrentRace = 0;
		standings = new PlayerStandings[NumberOfPlayers];
		standings[0] = new PlayerStandings(humanPlayerName, 0);
		int count = 1;
		// Draws again until a name not yet in the table comes up. playerNames must hold at least
		// NumberOfPlayers - 1 names other than the human's, or this loop keeps drawing.
		while(count < NumberOfPlayers)
		{
			string playerName = leagueConstants.playerNames[Random.Range(0, leagueConstants.playerNames.Length)];
			bool taken = false;
			for(int i = 0; i < count; i++)
			{
				if(standings[i].name.CompareTo(playerName) == 0)
				{
					taken = true;
				}
			}
			if(!taken)
			{
				standings[count] = new PlayerStandings(playerName, 0);
				count++;
			}
		}
		PlayerPrefs.SetInt("LeagueId", id);
	}
}
