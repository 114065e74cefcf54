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
        GuiScaleX = ((float)Screen.width/100);
        GuiScaleY = ((float)Screen.height/100);
    }
    
    public void Awake()
    {
        menu = GameObject.Find("menu");
        DontDestroyOnLoad(this);
        (menu.GetComponent("InGameGUI") as InGameGUI).enabled = false;
        (menu.GetComponent("CareerMenu") as CareerMenu).enabled = false;
        (menu.GetComponent("LeagueTable") as LeagueTable).enabled = false;
    }
    
    public void Enable()
    {
        (menu.GetComponent("MainMenu") as MainMenu).enabled = true;
    }
}
