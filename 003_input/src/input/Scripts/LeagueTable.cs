/*
 * Shows the current league's name, the races left and the top four standings, and returns to the
 * career screen when Back is pressed. Awake finds the shared "menu" object and sizes the percent
 * grid. Start runs next, caching the styles and the LeagueData component from that object. OnGUI
 * redraws the table each frame from LeagueData, so the values shown follow the current data.
 */
using UnityEngine;

[System.Serializable]
public class LeagueTable : MonoBehaviour
{
    public GameObject menu;
    private float GuiScaleX;
    private float GuiScaleY;
    public GUIStyle myStyle;
    public GUIStyle myTextStyle;
    public LeagueData leagueData;
    public int racesLeft;
    
    public LeagueTable()
    {
    }
    
    public void Start()
    {
        DontDestroyOnLoad(this);
        myStyle = (menu.GetComponent("GeneralManager") as GeneralManager).myStyle;
        myTextStyle = (menu.GetComponent("GeneralManager") as GeneralManager).myTextStyle;
        leagueData = menu.GetComponent("LeagueData") as LeagueData;
        // This is only the starting value, since OnGUI recomputes it each frame; for example, 10
        // races with CurrentRace at 3 gives 7.
        racesLeft = leagueData.NumberOfRaces-leagueData.CurrentRace;
    }
    
    /// <summary>
    /// Awake runs before Start, so menu is set before Start reads components from it.
    /// </summary>
    public void Awake()
    {
        GuiScaleX = ((float)Screen.width/100);
        GuiScaleY = ((float)Screen.height/100);
        menu = GameObject.Find("menu");
    }
    
    public void OnGUI()
    {
        // Back hides the in-game GUI, the main menu and this table and shows the career menu; the
        // rest of this OnGUI call still draws during the current frame.
        if(GUI.Button(new Rect(40*GuiScaleX,70*GuiScaleY,20*GuiScaleX,20*GuiScaleY), "Back", myStyle))
        {
            (menu.GetComponent("InGameGUI") as InGameGUI).enabled = false;
            (menu.GetComponent("MainMenu") as MainMenu).enabled = false;
            (menu.GetComponent("LeagueTable") as LeagueTable).enabled = false;
            (menu.GetComponent("CareerMenu") as CareerMenu).enabled = true;
        }
        racesLeft = leagueData.NumberOfRaces-leagueData.CurrentRace;
        // Fetches LeagueData from menu again for each label; this is the same component that Start
        // cached in leagueData.
        GUI.Label(new Rect(40*GuiScaleX,16*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).leagueName, myTextStyle);
        GUI.Label(new Rect(40*GuiScaleX,20*GuiScaleY,30*GuiScaleX,20*GuiScaleY), "Races left : "+racesLeft, myTextStyle);
        // Rows are 5% of the height apart, with names at 30% and points at 50% of the width;
        // standings must hold at least four entries, or the indexing throws.
        GUI.Label(new Rect(30*GuiScaleX,35*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[0].name, myTextStyle);
        GUI.Label(new Rect(50*GuiScaleX,35*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[0].points+"", myTextStyle);
        GUI.Label(new Rect(30*GuiScaleX,40*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[1].name, myTextStyle);
        GUI.Label(new Rect(50*GuiScaleX,40*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[1].points+"", myTextStyle);
        GUI.Label(new Rect(30*GuiScaleX,45*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[2].name, myTextStyle);
        GUI.Label(new Rect(50*GuiScaleX,45*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[2].points+"", myTextStyle);
        GUI.Label(new Rect(30*GuiScaleX,50*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[3].name, myTextStyle);
        GUI.Label(new Rect(50*GuiScaleX,50*GuiScaleY,30*GuiScaleX,20*GuiScaleY), (menu.GetComponent("LeagueData") as LeagueData).standings[3].points+"", myTextStyle);
    }
    
    /// <summary>
    /// Empty, because all drawing and state changes happen in OnGUI.
    /// </summary>
    public void Update()
    {
    }
}
