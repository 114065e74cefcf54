/*
 * Main menu on the shared "menu" object, switching between the sibling GUI components on it. Awake
 * hides the in-game GUI, the career menu and the league table so they don't draw at startup. Each
 * button enables its target screen and disables this menu, and Enable turns the menu back on.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
    public GameObject menu;
    private float GuiScaleX;
    private float GuiScaleY;
    private int isShowingHelp;
    public GUIStyle myStyle;
    public GUIStyle myTextStyle;
    private int isShowingTips;
    
    public MainMenu()
    {
    }
    
    public void Awake()
    {
        // Percent units: the three buttons are each 20% wide and 15% tall, stacked at 20%, 40% and
        // 60% of the height.
        GuiScaleX = ((float)Screen.width/100);
        GuiScaleY = ((float)Screen.height/100);
        menu = GameObject.Find("menu");
        // Keeps this menu alive across scene loads.
        DontDestroyOnLoad(this);
        (menu.GetComponent("InGameGUI") as InGameGUI).enabled = false;
        (menu.GetComponent("CareerMenu") as CareerMenu).enabled = false;
        (menu.GetComponent("LeagueTable") as LeagueTable).enabled = false;
    }
    
    public void Start()
    {
        myStyle = (menu.GetComponent("GeneralManager") as GeneralManager).myStyle;
    }
    
    public void OnGUI()
    {
        // Disabling this component stops its OnGUI from the next frame, so only the enabled target
        // screen keeps drawing.
        if(GUI.Button(new Rect(40*GuiScaleX,20*GuiScaleY,20*GuiScaleX,15*GuiScaleY), "Arcade", myStyle))
        {
            (menu.GetComponent("ArcadeMenu") as ArcadeMenu).enabled = true;
            (menu.GetComponent("MainMenu") as MainMenu).enabled = false;
        }
        if(GUI.Button(new Rect(40*GuiScaleX,40*GuiScaleY,20*GuiScaleX,15*GuiScaleY), "Career", myStyle))
        {
            (menu.GetComponent("CareerMenu") as CareerMenu).enabled = true;
            (menu.GetComponent("MainMenu") as MainMenu).enabled = false;
        }
        if(GUI.Button(new Rect(40*GuiScaleX,60*GuiScaleY,20*GuiScaleX,15*GuiScaleY), "League table", myStyle))
        {
            (menu.GetComponent("LeagueTable") as LeagueTable).enabled = true;
            (menu.GetComponent("MainMenu") as MainMenu).enabled = false;
        }
    }
    
    /// <summary>
    /// Re-enables the MainMenu component found on menu, so Awake must have run first to set menu.
    /// </summary>
    public void Enable()
    {
        (menu.GetComponent("MainMenu") as MainMenu).enabled = true;
    }
}
