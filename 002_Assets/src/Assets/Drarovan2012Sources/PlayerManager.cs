/*
 * Holds the player's name, cash and total earnings, keeps itself alive across scene loads, and
 * writes and reads the three values through PlayerPrefs with save and load.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	public string playerName;
	public int cash;
	public int totalEarnings;
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this);
	}
	
	public void save()
	{
		PlayerPrefs.SetInt( "PlayerCash", cash );
		PlayerPrefs.SetInt( "TotalEarnings", totalEarnings );
		PlayerPrefs.SetString("HumanPlayerName", playerName);
	}
	
	public void load()
	{
		// Keys never saved come back as the PlayerPrefs defaults of 0 and an empty string, not the
		// values zeroData sets.
		cash = PlayerPrefs.GetInt( "PlayerCash" );
		totalEarnings = PlayerPrefs.GetInt( "TotalEarnings" );
		playerName = PlayerPrefs.GetString( "HumanPlayerName" );
	}
	
	
	public void setName(string givenName)
	{
		playerName = givenName;
	}
	
	
	
	public void zeroData()
	{
		playerName = "Player";
		cash = 0;
		totalEarnings = 0;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
