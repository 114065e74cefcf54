/*
 * Holds standings and race results, plus IComparer types for sorting them in non-generic
 * collections such as ArrayList.
 */
using System.Collections;
public class PlayerStandings
{
    public string name;
    public int points;

	public PlayerStandings (string aName, int aPoints)
	{
        name = aName;
		points = aPoints;
	}
}
public class RaceResults
{
    public string name;
    public float time;

	public RaceResults (string aName, float aTime)
	{
        name = aName;
		time = aTime;
		UnityEngine.Debug.Log("RaceResultsCalled");
	}
}

public class PlayerStandingsComparer : IComparer
{
    /// <summary>
    /// Sorts by points, highest first; equal points compare as 0.
    /// </summary>
    public int Compare(object x, object y) 
    {
        PlayerStandings tempX = (PlayerStandings)x;
        PlayerStandings tempY = (PlayerStandings)y;
        if (tempX.points > tempY.points)
        {
            return -1;
        }
        else if (tempX.points < tempY.points)
        {
            return 1;
        }
        return 0;
    }
}

public class RaceResultsComparer : IComparer
{
    public int Compare(object x, object y) 
    {
        RaceResults tempX = (RaceResults)x;
        RaceResults tempY = (RaceResults)y;
        // Sorts by time, fastest first, treating -1 as "no time" and placing it after any real
        // time. For example, 52.3 comes before 60.1, which comes before -1; two -1 entries compare
        // equal.
        if (tempX.time != -1 && (tempX.time < tempY.time || tempY.time == -1))
        {
            return -1;
        }
        else if (tempY.time != -1 && (tempX.time > tempY.time || tempX.time == -1))
        {
            return 1;
        }
        return 0;
    }
}
