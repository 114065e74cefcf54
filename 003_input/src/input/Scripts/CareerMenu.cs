/*
 * Draws the career screen with Unity's immediate-mode GUI and keeps career progress in
 * PlayerPrefs. Awake finds the shared "menu" object, sizes the percent grid and restores the
 * stored player name. Start then copies the button and text styles from that object's
 * GeneralManager. Each frame, OnGUI shows one of three views: a reset confirmation, first-time
 * name entry, or a scroll view holding a selection grid.
 */
using UnityEngine;

[System.Serializable]
public class CareerMenu : MonoBehaviour
{
    public GameObject menu;
    public string playerName;
    public int playerNameSet;
    public int inGarrage;
    public int wantToReset;
    /// <summary>
    /// Pixels per percent of screen, so these rects are in percent; on a 1920x1080 screen this is
    /// 19.2 by 10.8, which puts the reset button at x = 480, y = 540.
    /// </summary>
    private float GuiScaleX;
    private float GuiScaleY;
    public GUIStyle myStyle;
    public GUIStyle myTextStyle;
    /// <summary>
    /// Kept between frames because BeginScrollView returns the new scroll offset, which must be
    /// passed back in on the next call.
    /// </summary>
    public Vector2 scrollViewVector = Vector2.zero;
    public string innerText = "I am inside the ScrollView";
    public int selectionGridInt = 0;
    public string[] selectionStrings = new string[]{"Grid 1", "Grid 2", "Grid 3", "Grid 4"};
    
    public CareerMenu()
    {
        playerName = "Enter name";
    }
    
    public void Awake()
    {
        GuiScaleX = ((float)Screen.width/100);
        GuiScaleY = ((float)Screen.height/100);
        menu = GameObject.Find("menu");
        playerName = PlayerPrefs.GetString("HumanPlayerName");
        inGarrage = 0;
    }
    
    public void Start()
    {
        // Start runs after Awake, so menu is already found here; menu must carry a GeneralManager
        // component.
        myStyle = (menu.GetComponent("GeneralManager") as GeneralManager).myStyle;
        myTextStyle = (menu.GetComponent("GeneralManager") as GeneralManager).myTextStyle;
    }
    
    public void OnGUI()
    {
        // A value of 1 replaces the whole screen with the confirmation; any other value falls
        // through to the normal view.
        if(wantToReset==1)
        {
            if(GUI.Button(new Rect(25*GuiScaleX,50*GuiScaleY,20*GuiScaleX,15*GuiScaleY), "Reset career", myStyle))
            {
                // Clearing the name flag sends the next frame back to name entry; cash restarts at
                // 700 here, whereas name entry sets it to 0.
                PlayerPrefs.SetInt("HumanPlayerNameSet",0);
                PlayerPrefs.SetInt("PlayerCash",700);
                (menu.GetComponent("LeagueData") as LeagueData).reset();
                (menu.GetComponent("GarrageManager") as GarrageManager).resetParts();
                wantToReset = 0;
            }
            if(GUI.Button(new Rect(60*GuiScaleX,50*GuiScaleY,20*GuiScaleX,15*GuiScaleY), "Back", myStyle))
                wantToReset = 0;
        }
        else
        {
            // Read from PlayerPrefs on every frame, so a flag cleared by the reset branch takes
            // effect on the next draw.
            playerNameSet = PlayerPrefs.GetInt("HumanPlayerNameSet");
            if(playerNameSet!=1)
            {
                GUI.Label(new Rect(60,80,200,20), "Player name", myTextStyle);
                // TextField caps input at 25 characters, and the text is saved to PlayerPrefs on
                // every frame, even before OK is pressed.
                playerName = GUI.TextField(new Rect(60,100,200,20), playerName, 25, myTextStyle) ;
                PlayerPrefs.SetString("HumanPlayerName", playerName);
                if(GUI.Button(new Rect(130,180,100,50), "OK", myStyle))
                {
                    playerNameSet = 1;
                    PlayerPrefs.SetInt("HumanPlayerNameSet",1);
                    PlayerPrefs.SetInt("PlayerCash",0);
                    (menu.GetComponent("LeagueData") as LeagueData).reset();
                    (menu.GetComponent("ArcadeData") as ArcadeData).resetData();
                }
            }
            else
            {
                // The 100x100 viewport shows part of a 400x400 content area; with 2 columns, the
                // four grid strings form two rows.
                scrollViewVector = GUI.BeginScrollView(new Rect(25,25,100,100), scrollViewVector, new Rect(0, 0, 400, 400));
	                selectionGridInt = GUI.SelectionGrid(new Rect(25,25, 100, 30), selectionGridInt, selectionStrings, 2);
                GUI.EndScrollView();
            }
        }
    }
}
