/*
 * Draws a speedometer in the top-left corner, for the human player's car only, with sizes given as
 * percentages of the screen.
 */
using UnityEngine;

public class ShowSpeed : MonoBehaviour {
	
	private Rect speedRect, speedBoxRect, mphRect;
	public GameObject car;
	private bool isPlayerCar;
    public GUIStyle myTextStyle;
	
	private float GuiScaleX;
	private float GuiScaleY;
	
	// Use this for initialization
	void Start ()
	{
		GuiScaleX = Screen.width/100.0f;
		GuiScaleY = Screen.height/100.0f;
		checkPlayerCar();
		// Units are hundredths of screen width and height, so the box starts 3% from the left and
		// 5% from the top, and the number and the " mph" label share its height.
		speedRect = new Rect(3.0f * GuiScaleX, 5.0f * GuiScaleY, 6.0f * GuiScaleX, 11.0f * GuiScaleY);
		speedBoxRect = new Rect(3.0f * GuiScaleX, 5.0f * GuiScaleY, 14.0f * GuiScaleX, 11.0f *GuiScaleY);
		mphRect = new Rect(7.0f * GuiScaleX, 5.0f * GuiScaleY, 8.0f * GuiScaleX, 11.0f *GuiScaleY);
		
	}
	
	void OnGUI ()
	{
		{
		
			if(!isPlayerCar  ) return;
		
			// Multiplying by 3.6 turns metres per second into kilometres per hour, and dividing by
			// 1.6 gives approximate miles per hour; e.g. 20 → 72 → 45.
			float speedValue = 3.6f * car.transform.rigidbody.velocity.magnitude;
			
			GUI.Box(speedBoxRect, string.Empty);
			GUI.Box(speedRect, string.Format ("{0:0}", speedValue / 1.6f), myTextStyle);
			GUI.Label(mphRect, " mph", myTextStyle);
		}
		
	}
	
	private void checkPlayerCar()
	{
		GameObject menu = GameObject.Find ("menu");
        LeagueData myData = menu.GetComponent<LeagueData>();
		
		
		// The player car is recognized by the name inRaceCar followed by the league's human player
		// name; the text style then comes from the menu's GeneralManager, replacing any inspector
		// value.
		if(car.name.CompareTo("inRaceCar" + myData.humanPlayerName) == 0)
		{
			isPlayerCar = true;
		}else
		{
			isPlayerCar = false;
		}
		
        GeneralManager myGeneralManager = menu.GetComponent<GeneralManager>();
		myTextStyle = myGeneralManager.myTextStyle;
		
	}
}
