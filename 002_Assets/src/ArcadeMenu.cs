/*
 * Draws the arcade level picker with Unity's immediate-mode GUI: a scrolling five-column grid of
 * level icons, a stage column, Back and Reset buttons, and a reset prompt. Each OnGUI pass first
 * requires a confirmed player name. It then rereads ArcadeData from the "menu" object to rebuild
 * the icons and the unlock hint, and draws the grid. Layout is in screen percentages scaled by
 * GuiScaleX and GuiScaleY. A touch drag scrolls the view and blocks selection. A tap on an open
 * level hands control to CarSelectionMenu and turns this component off, and on return the view
 * scrolls back to the newest stage.
 */
using UnityEngine;

public class ArcadeMenu : MonoBehaviour
{
    private GUIStyle myGridStyle;
    private GUIStyle myTextStyle;
    private GeneralManager generalManager;

    private bool shouldInitArcadeData = false;
        
    private string[] selectionStrings = new string[] {"Grid 1", "Grid 2", "Grid 3", "Grid 4"};
    private string[] stagesStrings = new string[] {"Stage 1", "Stage 2", "Stage 3", "Stage 4", "Stage 5", "Stage 6", "Stage 7", "Stage 8", "Stage 9", "Stage 10"};
    private int selectionGridInt = 0;
    
    private float GuiScaleX;
    private float GuiScaleY;
    
    private Vector2 scrollViewVector = Vector2.zero;
    private string[] pointsInfo;
    private string innerText = "I am inside the ScrollView";
    
    private bool shouldGoToLastUnlocked = true;

    private bool wantToReset;
    private bool isPanning;
    private ArcadeData arcadeData;
    private CarSelectionMenu carSelectionMenu;

    private Rect scrollViewRecA;
    private Rect scrollViewRecB;
    private Rect selectionGridRec;
    private Rect stageGridRec;

    private Texture[] textures;
    private Texture[] stagesTextures;
    
    void Start ()
    {
        // One unit is one percent of the screen, so a width of 800 gives GuiScaleX 8, and 102
        // units span 816 pixels.
        GuiScaleX = Screen.width/100.0f;
        GuiScaleY = Screen.height/100.0f;
        wantToReset = false;
        initializeArcadeData();
        
        scrollViewRecA = new Rect (0 * GuiScaleX, 0 * GuiScaleY, 102 * GuiScaleX, 100 * GuiScaleY);
        // The content is 520 units tall, over five screens, to hold the 450-unit grid that starts
        // at 20 and the buttons at 490.
        scrollViewRecB = new Rect (0 * GuiScaleX, 0 * GuiScaleY, 94 * GuiScaleX, 520 * GuiScaleY);
        selectionGridRec = new Rect (15 * GuiScaleX, 20 * GuiScaleY, 75 * GuiScaleX, 450 * GuiScaleY);
        stageGridRec = new Rect (0 * GuiScaleX, 20 * GuiScaleY, 15 * GuiScaleX, 450 * GuiScaleY);
        
        
        scrollViewVector = new Vector2(0, scrollbarToLastUnlocked());
        
    }
    
    private int scrollbarToLastUnlocked()
    {
        // lastStage is zero-based, and the sum assumes ten stages spread over the 450-unit grid.
        int lastStage = arcadeData.getLastUnlockedStage() - 1;
        int stageOffset = (int)(((lastStage / 10.0f) * 450.0f + 5.0f) * GuiScaleY);
        
        // Stage 10 is drawn at the top, so lower stages need larger scroll offsets. Stage 3 gives
        // lastStage 2, an offset of 0.2*450+5 = 95 units and a scroll of 480-95 = 385 units, which
        // is 3080 pixels at GuiScaleY 8.
        return (int)(480.0f * GuiScaleY - stageOffset);
    } 

    private void Update (){

    }
        
    void OnGUI ()
    {
        if(wantToReset){
            GUI.Label (new Rect ((40) * GuiScaleX, (40) * GuiScaleY, (40) * GuiScaleX, (15) * GuiScaleY), "Do You really want to reset?");
            if(GUI.Button (new Rect ((35) * GuiScaleX, (50) * GuiScaleY, (20) * GuiScaleX, (15) * GuiScaleY), "YES")){
                arcadeData.resetData();
                // Clearing the name flag and the cash sends the next pass back through
                // setPlayerName. That asks for a name again and gives the starting cash on OK.
                PlayerPrefs.SetInt("HumanPlayerNameSet", 0);
                PlayerPrefs.SetInt("PlayerCash", 0);
                wantToReset = false;
            }
            if(GUI.Button(new Rect((57) * GuiScaleX, (50) * GuiScaleY, (20) * GuiScaleX, (15) * GuiScaleY), "NO")){
                wantToReset = false;
            }
        }else{
                // Until a name is confirmed, the name prompt is all that is drawn.
                if(setPlayerName() == 0)
                    return;  
			
                // Runs every pass, so the icons and the unlock hint follow the latest saved
                // results.
                initializeArcadeData();
		
            createGrid();
        }
    }
    
    /// <summary>
    /// Returns 0 while the prompt is shown and 1 once HumanPlayerNameSet is 1. Each pass copies the
    /// typed text, up to 25 characters, into PlayerPrefs, LeagueData and the current car's name, so
    /// the name takes effect before OK is pressed.
    /// </summary>
    int setPlayerName(){
        
                int isNameSet = PlayerPrefs.GetInt("HumanPlayerNameSet");
		
                if(isNameSet != 1){
			
                        GUI.Label(new Rect(60, 100, 200, 20),"Player name", myTextStyle);
			
                        string playerName = PlayerPrefs.GetString("HumanPlayerName");
                        playerName = GUI.TextField(new Rect (60, 130, 200, 20), playerName, 25);           
                        PlayerPrefs.SetString("HumanPlayerName", playerName);
			
                        GameObject menu = GameObject.Find("menu");
                        LeagueData leagueData = menu.GetComponent <LeagueData> ();
                        leagueData.humanPlayerName = playerName;
			
                        GameObject carManagerObject = GameObject.Find("CarManagerName");
                        CarManager carManager = carManagerObject.GetComponent <CarManager> ();
			
                        carManager.currentCar.name = "inRaceCar" + playerName;
			
                        // OK confirms the name, grants 700 starting cash and starts league 1; the
                        // method still returns 0 for this pass.
                        if(GUI.Button(new Rect(130, 260, 100, 50), "OK")){
                            
                                PlayerPrefs.SetInt("HumanPlayerNameSet", 1);
                                PlayerPrefs.SetInt("PlayerCash", 700);
                                leagueData.startLeague(1);
                                
                        }
                        
                        return 0;
                }
                else
                    return 1;
    }
    
    void initializeArcadeData(){
        GameObject menu = GameObject.Find("menu");
        arcadeData =  menu.GetComponent<ArcadeData>();
        generalManager = menu.GetComponent<GeneralManager>();
        carSelectionMenu = menu.GetComponent<CarSelectionMenu>();
        
        myGridStyle = generalManager.myGridStyle;
        myTextStyle = generalManager.myTextStyle;

        // These change the style object held by GeneralManager, so every user of that style gets
        // the same padding and font size.
        myGridStyle.padding.left = (1*Screen.width)/100;
        myGridStyle.padding.right = (1*Screen.width)/100;
        
        myGridStyle.padding.top = (5*Screen.height)/100;
        myGridStyle.padding.bottom = (5*Screen.height)/100;

        if(Screen.width > 530){
            myGridStyle.fontSize = 26;
        }else{
            myGridStyle.fontSize = 18;
        }
        
        selectionStrings = new string[arcadeData.levelsCount];
        for(int i=0 ; i<arcadeData.levelsCount ; i++){
            selectionStrings[i] = gridIdToLevelId(arcadeData.levels[i].id).ToString();
        }
        
        textures = new Texture[arcadeData.levelsCount];
        for(int i=0 ; i<arcadeData.levelsCount ; i++){
				
                // Grid cell i shows level gridIdToLevelId(i)-1. Points win first: 3, 2 or 1 points
                // pick the 1st, 2nd or 3rd icon even when the level is locked or new. After that
                // come locked, then new, then the plain icon. Types 0 to 3 each have their own
                // icon set, and type 0 uses the shared locked icon.
                if(arcadeData.levels[gridIdToLevelId(i)-1].type == 0){
                        if(arcadeData.levels[gridIdToLevelId(i)-1].points == 3){
                                textures[i] = Resources.Load("ArcadeIconStandardRace1st") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].points == 2){
                                textures[i] = Resources.Load("ArcadeIconStandardRace2nd") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].points == 1){
                                textures[i] = Resources.Load("ArcadeIconStandardRace3rd") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].locked){
                                textures[i] = Resources.Load("ArcadeIconLocked") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].isNew){
                                textures[i] = Resources.Load("ArcadeIconStandardRaceNew") as Texture;
                        }else{
                                textures[i] = Resources.Load("ArcadeIconStandardRace") as Texture;
                        }
                }
				
                if(arcadeData.levels[gridIdToLevelId(i)-1].type == 1){
                        if(arcadeData.levels[gridIdToLevelId(i)-1].points == 3){
                                textures[i] = Resources.Load("ArcadeIconSportRace1st") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].points == 2){
                                textures[i] = Resources.Load("ArcadeIconSportRace2nd") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].points == 1){
                                textures[i] = Resources.Load("ArcadeIconSportRace3rd") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].locked){
                                textures[i] = Resources.Load("ArcadeIconSportRaceLocked") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].isNew){
                                textures[i] = Resources.Load("ArcadeIconSportRaceNew") as Texture;
                        }else{
                                textures[i] = Resources.Load("ArcadeIconSportRace") as Texture;
                        }
                }
								
                if(arcadeData.levels[gridIdToLevelId(i)-1].type == 2){
                        if(arcadeData.levels[gridIdToLevelId(i)-1].points == 3){
                                textures[i] = Resources.Load("ArcadeIconDemolition1st") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].points == 2){
                                textures[i] = Resources.Load("ArcadeIconDemolition2nd") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].points == 1){
                                textures[i] = Resources.Load("ArcadeIconDemolition3rd") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].locked){
                                textures[i] = Resources.Load("ArcadeIconDemolitionLocked") as Texture;
                        }else if(arcadeData.levels[gridIdToLevelId(i)-1].isNew){
                                textures[i] = Resources.Load("ArcadeIconDemolitionNew") as Texture;
                        }else{
                                textures[i] = Resources.Load("ArcadeIconDemolition") as Texture;
						
                        }
                }
				
                if(arcadeData.levels[gridIdToLevelId(i)-1].type == 3){
                    if (arcadeData.levels[gridIdToLevelId(i) - 1].points == 3)
                    {
                        textures[i] = Resources.Load("ArcadeIconDeliver1st") as Texture;
                    }
                    else if (arcadeData.levels[gridIdToLevelId(i) - 1].points == 2)
                    {
                        textures[i] = Resources.Load("ArcadeIconDeliver2nd") as Texture;
                    }
                    else if(arcadeData.levels[gridIdToLevelId(i)-1].points == 1)
                    {
                        textures[i] = Resources.Load("ArcadeIconDeliver3rd") as Texture;
                    }
                    else if (arcadeData.levels[gridIdToLevelId(i) - 1].locked)
                    {
                        textures[i] = Resources.Load("ArcadeIconDeliverLocked") as Texture;
                    }
                    else if (arcadeData.levels[gridIdToLevelId(i) - 1].isNew)
                    {
                        textures[i] = Resources.Load("ArcadeIconDeliverNew") as Texture;
                    }
                    else
                    {
                        textures[i] = Resources.Load("ArcadeIconDeliver") as Texture;
                    }    
                }

            }
        
        stagesTextures = new Texture[10];
        for(int i=0 ; i < 10 ; i++){
            // Index 0 holds Stage10, so the stage column runs from 10 at the top down to 1,
            // matching the reversed rows of levels.
            stagesTextures[i] = Resources.Load("Stage" + (10-i)) as Texture;
        }
        
        setPointsInfo();
        
        shouldInitArcadeData = false;
    }
	
    void createGrid (){

        GUI.DrawTexture (new Rect(0, 0, 100*GuiScaleX, 100*GuiScaleY), Resources.Load("background") as Texture);
        
        // Reset each pass, so the SelectionGrid returns something other than -1 only on the pass
        // where a cell is clicked.
        selectionGridInt = -1;
       
        // Runs before BeginScrollView so that a touch drag changes the scroll position used in
        // this pass.
        panning();
              
        scrollViewVector = GUI.BeginScrollView (scrollViewRecA, scrollViewVector, scrollViewRecB);
        
        // Back and Reset sit inside the scroll view at 490 units, below the grid, so they scroll
        // with the content.
        getBackToMainMenu();
        
        resetArcadeData();
        
        selectionGridInt = GUI.SelectionGrid (selectionGridRec, selectionGridInt, textures, 5, myGridStyle);
        
        // Both grids use the same rect, so the stage images and the unlock hint text are drawn on
        // top of each other in one column.
        GUI.SelectionGrid(stageGridRec, 0, stagesTextures, 1, myGridStyle);
        GUI.SelectionGrid(stageGridRec, 0, pointsInfo, 1, myGridStyle);
 
        GUI.EndScrollView ();
 
        // A touch that counted as a pan starts no level, even if it ended over a cell.
        if(selectionGridInt != -1 && !isPanning){
            runLevel(gridIdToLevelId(selectionGridInt));
        }
        
        // OnEnable and runLevel set this, so the view jumps once to the newest stage after the
        // menu is shown again.
        if(shouldGoToLastUnlocked)
        {
            scrollViewVector = new Vector2(0, scrollbarToLastUnlocked());
            
            shouldGoToLastUnlocked = false;
        }
    }
    
    void getBackToMainMenu(){
        if (GUI.Button (new Rect ((60) * GuiScaleX, (490) * GuiScaleY, (20) * GuiScaleX, (15) * GuiScaleY), "Back"))
        {
            
            GameObject menu = GameObject.Find("menu");
            Component mainMenu = menu.GetComponent("MainMenu");
            // SendMessage calls the Enable method on the MainMenu component by name, and then this
            // menu stops drawing.
            mainMenu.SendMessage("Enable");
            enabled = false;
        }
    }
    
    void resetArcadeData(){
        if(GUI.Button(new Rect((40-2)*GuiScaleX, (490)*GuiScaleY, (20)*GuiScaleX, (15)*GuiScaleY), "Reset")){
            wantToReset = true;
        }
    }
    
    private int gridIdToLevelId(int gridId)
    {
        // Maps a top-down, row-major grid index to a 1-based level id, reversing the rows and
        // keeping the columns. With 50 levels, grid 0 gives (49/5)*5+0+1 = 46, grid 7 gives 40+2+1
        // = 43, and grid 45 gives 0+0+1 = 1, so levels 1 to 5 form the bottom row.
        return (this.arcadeData.levelsCount - 1 - gridId)/5*5 + gridId % 5 + 1;
    }
    
    void setPointsInfo(){
        pointsInfo = new string[10];
        
        // Slot 10-stage is the row of the stage holding the first locked level; stage 3, for
        // example, uses slot 7. The text names the stage before it, whose points count toward the
        // unlock. The other slots stay null, and once everything is open the stage is 11 and no
        // hint is set.
        if(arcadeData.getLastUnlockedStage() <= 10)
            pointsInfo[10-arcadeData.getLastUnlockedStage()] = "You need " + arcadeData.getPointsToUnlock().ToString() + " points from Stage " + (arcadeData.getLastUnlockedStage() - 1) + " to unlock.";
            
    }
    
    void testDataOnClick(int gridId){
        
        // Adds one point to the level under a grid cell, clears its new flag and saves, which can
        // also set off an unlock; cell 0 is ignored.
        if(gridId != 0){
            arcadeData.levels[gridIdToLevelId(gridId)-1].points ++;
            arcadeData.levels[gridIdToLevelId(gridId)-1].isNew = false;
        
            arcadeData.saveData();
	}
    }

    void runLevel(int levelId)
    {

        // Level ids are 1-based, while ArcadeData indexes levels from 0.
        levelId--;

        // racingLevel is set before the lock check, so it changes even when a locked cell is
        // tapped.
        arcadeData.racingLevel = levelId;

        if (arcadeData.levels[levelId].locked)
            return;

        carSelectionMenu.raceSelected(levelId);
	
	shouldInitArcadeData = true;
        shouldGoToLastUnlocked = true;
        
        // Turning the component off stops OnGUI and leaves the screen to the car selection menu.
        enabled = false;
    }
    
    
    void OnEnable()
    {
       shouldGoToLastUnlocked = true;
    }

    void panning(){
        foreach (Touch touch in Input.touches) {
            
            // Each new touch starts out as a tap.
            if (touch.phase == TouchPhase.Began) {
                isPanning = false;
            }
            
            if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended) {
                // A vertical drag moves the scroll view by twice the touch delta divided by
                // GuiScaleY.
                scrollViewVector = new Vector2(0, scrollViewVector.y + (touch.deltaPosition.y/GuiScaleY) * 2.0f);
                
                // A speed above 75 units per second (75 percent of screen height) marks a pan. At
                // 800 pixels high (GuiScaleY 8) and a 0.016 s frame, the limit is 9.6 pixels.
                if ( touch.deltaPosition.magnitude > 75.0f * GuiScaleY * touch.deltaTime )
                    isPanning = true;
            }
            
        }
    }
    
}
