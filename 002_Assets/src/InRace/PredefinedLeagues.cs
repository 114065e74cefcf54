/// <summary>
/// Plain data for one league: player count, race count, ordered race names, name and id.
/// </summary>
public class PredefinedLeague
{
	public int playersNumber;
	public int racesNumber;
	public string[] races;
	public string leagueName;
	public int leagueId;

	private void PredefinedLeagues()
	{
		races = new string[10];
	}
}
