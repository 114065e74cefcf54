/*
 * Draws an immediate-mode car selection screen where the player buys up to three cars for the
 * current level type, buys engine, suspension and weight upgrades for them, and starts a race.
 * Start sets percent-based scale factors, and Initialize then takes ArcadeData and GeneralManager
 * from the "menu" object, loads six car pictures and lays out every Rect. Each OnGUI pass draws
 * the car row or the upgrade grid, depending on isInUpgradeMenu, which the Upgrade and
 * upgrade-menu Back buttons toggle. Cash is read from and written to the "PlayerCash" PlayerPrefs
 * key on each purchase. On drag levels (type 1), car ids are shifted by 3, so ids 0-2 and 3-5 keep
 * separate ownership and upgrade data.
 */
using UnityEngine;

public class CarSelectionMenu : MonoBehaviour
{
    /// <summary>
    /// Found on the "menu" object in Initialize; supplies the shared grid style and loads the race
    /// scene in startRace.
    /// </summary>
    private GeneralManager generalManager;
    /// <summary>
    /// Holds the level list, the selected racingLevel, and per-car ownership and part levels;
    /// createButtons fetches it again on every pass.
    /// </summary>
    private ArcadeData arcadeData;
 
    private GUIStyle myGridStyle;
	/// <summary>
	/// Six pictures loaded from "Car1Selection" to "Car6Selection": indexes 0-2 are drawn for
	/// non-drag levels and 3-5 for drag levels.
	/// </summary>
	private Texture[] buttonsTextures; //pictures for car buttons
	/// <summary>
	/// The columns start at 4%, 34% and 64% of the width and are each 33% wide, so neighbours
	/// overlap by 3% (4+33=37 against 34).
	/// </summary>
	private Rect carBig1Rec, carBig2Rec, carBig3Rec; //rect for size and positon car pictures buttons
    /// <summary>
    /// Upgrade grid columns are tiers 1-3 (x at 7, 32 and 57%), and rows are parts: engine at y
    /// 10%, suspension at 35% and weight at 60%.
    /// </summary>
    private Rect buttonBuyUpgradeRect1, buttonBuyUpgradeRect2, buttonBuyUpgradeRect3, buttonUpgradeEngine1, buttonUpgradeEngine2,buttonUpgradeEngine3, buttonUpgradeSusp1, buttonUpgradeSusp2, buttonUpgradeSusp3, buttonUpgradeWeight1, buttonUpgradeWeight2, buttonUpgradeWeight3; //buttons rects for menu scene-selection buttons
    private Rect raceRect1, raceRect2, raceRect3;   //buttons rects for race buttons
    private Rect backRect;

    /// <summary>
    /// One percent of screen width in pixels, so every Rect is written in percentages; for example,
    /// a 1920-wide screen gives 19.2. It is computed once, so later resolution changes are not
    /// picked up.
    /// </summary>
    private float GuiScaleX;
    private float GuiScaleY;

    /// <summary>
    /// Set by any Upgrade button and cleared only by the upgrade-menu Back button; OnGUI reads it
    /// to pick which screen to draw.
    /// </summary>
    private bool isInUpgradeMenu; //game mode = is in upgrade menu
    /// <summary>
    /// Type of the selected level: 1 swaps in the drag pictures and ids, and 3 hides the third car.
    /// </summary>
    private int raceType;
    /// <summary>
    /// Holds only the slot 0-2; upgradeMenu adds 3 itself for drag-type levels.
    /// </summary>
    private int upgradeClickedId; //id of car to upgrade


    /// <summary>
    /// The scale factors must exist before Initialize, because setRects multiplies by them.
    /// </summary>
    void Start()
    {
        GuiScaleX = Screen.width / 100f;
        GuiScaleY = Screen.height / 100f;
        Initialize();
    }
    void Update()
    {
 

    }
    void OnGUI()
    {
        // Drawn first so that every later control appears on top of the full-screen background.
        GUI.DrawTexture(new Rect(0, 0, 100 * GuiScaleX, 100 * GuiScaleY), Resources.Load("background") as Texture);
        // Cash is read each pass, so a purchase shows on the next repaint.
        GUI.Label(new Rect(82*GuiScaleX,6*GuiScaleY,20*GuiScaleX,20*GuiScaleY), "Cash  "+ PlayerPrefs.GetInt("PlayerCash") + "   $");
        if (!isInUpgradeMenu)
            createButtons();
        else
            upgradeMenu();
    }


    private void Initialize() {
        
        
        // GetComponent is called on the result without a check, so the scene needs an object named
        // "menu" carrying ArcadeData and GeneralManager.
        GameObject generalManagerObject = GameObject.Find("menu");
        arcadeData = generalManagerObject.GetComponent<ArcadeData>();
        generalManager = generalManagerObject.GetComponent<GeneralManager>();
 
        myGridStyle = generalManager.myGridStyle;
		

        // The level type fixes which car pictures are drawn and how car ids are offset.
        raceType = arcadeData.levels[arcadeData.racingLevel].type;
		loadTextures();
        setRects();
        isInUpgradeMenu = false;
        
    }

    private void loadTextures() {
		buttonsTextures = new Texture[6];
        for (var i = 0; i < 6; i++ )
		{
			buttonsTextures[i] = Resources.Load("Car"+(i+1)+"Selection") as Texture;
		}
			
	}

    /// <summary>
    /// Re-enabling the component resumes OnGUI drawing; the level used later comes from
    /// arcadeData.racingLevel, not from levelId.
    /// </summary>
    public void raceSelected(int levelId) {
		enabled = true;
    }

    /// <summary>
    /// After the scene request, the component is disabled so this menu stops drawing.
    /// </summary>
    private void startRace(int levelId)  {
        generalManager.onStartArcadeRace(arcadeData.levels[levelId].scene);
		enabled = false;
    }


    private void setRects() {
        carBig1Rec = new Rect(GuiScaleX * 4, GuiScaleY * 17, GuiScaleX * 33, GuiScaleY * 40);
        carBig2Rec = new Rect(GuiScaleX * 34, GuiScaleY * 17, GuiScaleX * 33, GuiScaleY * 40);
        carBig3Rec = new Rect(GuiScaleX * 64, GuiScaleY * 17, GuiScaleX * 33, GuiScaleY * 40);

        buttonBuyUpgradeRect1 = new Rect(GuiScaleX * 7, GuiScaleY * 62, GuiScaleX * 11, GuiScaleY * 15);
        buttonBuyUpgradeRect2 = new Rect(GuiScaleX * 37, GuiScaleY * 62, GuiScaleX * 11, GuiScaleY * 15);
        buttonBuyUpgradeRect3 = new Rect(GuiScaleX * 67, GuiScaleY * 62, GuiScaleX * 11, GuiScaleY * 15);

        buttonUpgradeEngine1 = new Rect(GuiScaleX * 7, GuiScaleY * 10, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeEngine2 = new Rect(GuiScaleX * 32, GuiScaleY * 10, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeEngine3 = new Rect(GuiScaleX * 57, GuiScaleY * 10, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeSusp1 = new Rect(GuiScaleX * 7, GuiScaleY * 35, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeSusp2 = new Rect(GuiScaleX * 32, GuiScaleY * 35, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeSusp3 = new Rect(GuiScaleX * 57, GuiScaleY * 35, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeWeight1 = new Rect(GuiScaleX * 7, GuiScaleY * 60, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeWeight2 = new Rect(GuiScaleX * 32, GuiScaleY * 60, GuiScaleX * 20, GuiScaleY * 20);
        buttonUpgradeWeight3 = new Rect(GuiScaleX * 57, GuiScaleY * 60, GuiScaleX * 20, GuiScaleY * 20);

        // Race buttons sit just right of the buy/upgrade buttons: 7% + 11% width ends at 18%, and
        // the race button starts at 19%.
        raceRect1 = new Rect(GuiScaleX * 19, GuiScaleY * 62, GuiScaleX * 11, GuiScaleY * 15);
        raceRect2 = new Rect(GuiScaleX * 49, GuiScaleY * 62, GuiScaleX * 11, GuiScaleY * 15);
        raceRect3 = new Rect(GuiScaleX * 79, GuiScaleY * 62, GuiScaleX * 11, GuiScaleY * 15);

        // Shared by both screens, so the same spot means "back to arcade menu" on the car row and
        // "back to car row" in the upgrade grid.
        backRect = new Rect(GuiScaleX * 79, GuiScaleY * 80, GuiScaleX * 10, GuiScaleY * 10);
    }

	private void createButtons()
    {


        if (raceType != 1) //drift or racing buttons are normal
        {
            GUI.DrawTexture(carBig1Rec, buttonsTextures[0], ScaleMode.StretchToFill, true, 10.0F);
            GUI.DrawTexture(carBig2Rec, buttonsTextures[1], ScaleMode.StretchToFill, true, 10.0F);
            // Type 3 levels offer only two cars, so the third picture is skipped here and the
            // third buttons are skipped below.
            if(raceType!=3)
                GUI.DrawTexture(carBig3Rec, buttonsTextures[2], ScaleMode.StretchToFill, true, 10.0F);
        } 
        else //drag level then buttons should be different
        {
            GUI.DrawTexture(carBig1Rec, buttonsTextures[3], ScaleMode.StretchToFill, true, 10.0F);
            GUI.DrawTexture(carBig2Rec, buttonsTextures[4], ScaleMode.StretchToFill, true, 10.0F);
            if(raceType!=3)
                GUI.DrawTexture(carBig3Rec, buttonsTextures[5], ScaleMode.StretchToFill, true, 10.0F);
        }
        
        // Maps slot 0-2 to the stored car id; for a drag level, slot 0 becomes car 3.
        int carIdModifier = 0;

        // raceType is fetched again each pass, so a change to racingLevel is shown without
        // restarting this component.
        GameObject generalManagerObject = GameObject.Find("menu");
        arcadeData = generalManagerObject.GetComponent<ArcadeData>();
        raceType = arcadeData.levels[arcadeData.racingLevel].type;
        if(raceType==1) //if drag then carIdModifier to distinguish diffrent data in the game
            carIdModifier = 3;

        if (arcadeData.playerHasCar(0+carIdModifier))
        {
            if (GUI.Button(buttonBuyUpgradeRect1, "Upgrade"))
            {
                upgradeClickedId = 0;
                isInUpgradeMenu = true; 
            }

            // setRaceCar runs before startRace so the chosen car and its part levels are stored
            // before the scene load is requested.
            if (GUI.Button(raceRect1,"Race"))
            {
                int carId = 0;
                if (raceType == 1)
                    carId += 3;
                setRaceCar(carId);
                startRace(arcadeData.racingLevel); 
            }

        }
        else
        {
            // GUI.Button is evaluated first, so the button is always drawn; a click with under
            // 1500 cash is silently ignored.
            if (GUI.Button(buttonBuyUpgradeRect1, "Buy \n\n 1500 $") && PlayerPrefs.GetInt("PlayerCash") >= 1500)
            {
                arcadeData.carBought(0 + carIdModifier);
                PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") - 1500);
            }
        }

        if (arcadeData.playerHasCar(1 + carIdModifier))
        {
            if (GUI.Button(buttonBuyUpgradeRect2, "Upgrade"))
            {
                upgradeClickedId = 1;
                isInUpgradeMenu = true;
            }

            if (GUI.Button(raceRect2, "Race"))
            {
                int carId = 1;

                // This adds 3 for type 1 and for any type other than 0, 2 and 3, while ownership
                // above is checked only with the type-1 modifier.
                if (raceType != 0 && raceType != 2 && raceType!=3)
                    carId += 3;

                setRaceCar(carId); 
                startRace(arcadeData.racingLevel); 
            }
        }
        else
        {
            // The cash check sits inside the click, so with too little cash nothing changes; for a
            // drag level the car bought is id 4.
            if (GUI.Button(buttonBuyUpgradeRect2, "Buy \n 3000 $"))
            {
                int carId = 1;
                if (raceType == 1)
                    carId = 4;

                int currentCash = PlayerPrefs.GetInt("PlayerCash");
               
                if (currentCash >= 3000)
                {
                    arcadeData.carBought(carId);

                    currentCash -= 3000;
                    PlayerPrefs.SetInt("PlayerCash", currentCash);
                }
                
            }
        }


        if (raceType != 3)
        {
            if (arcadeData.playerHasCar(2 + carIdModifier))
            {
                if (GUI.Button(buttonBuyUpgradeRect3, "Upgrade"))
                {
                    upgradeClickedId = 2;
                    isInUpgradeMenu = true;
                }

                if (GUI.Button(raceRect3, "Race"))
                {
                    int carId = 2;
                    if (raceType != 0 && raceType != 2 && raceType != 3)
                        carId += 3;


                    setRaceCar(carId);
                    startRace(arcadeData.racingLevel);
                }
            }
            else
            {
                // Same pattern as the second car, at 6000; a drag level buys id 5.
                if (GUI.Button(buttonBuyUpgradeRect3, "Buy \n 6000 $"))
                {
                    int currentCash = PlayerPrefs.GetInt("PlayerCash");

                    if (currentCash >= 6000)
                    {
                       
                        int carId = 2;
                        if (raceType == 1)
                            carId = 5;

                        arcadeData.carBought(carId);

                        currentCash -= 6000;
                        PlayerPrefs.SetInt("PlayerCash", currentCash);
                    }

                }
            }
        }

        // Disabling this component and enabling ArcadeMenu on the same "menu" object hands drawing
        // back to the arcade menu.
        if (GUI.Button(backRect,"Back"))
        {
            enabled = false;
            generalManagerObject = GameObject.Find("menu");
            ArcadeMenu arcadeMenu = generalManagerObject.GetComponent<ArcadeMenu>();
            arcadeMenu.enabled = true;
        }

    }

    /// <summary>
    /// Each part has levels 0-3 from playerHasPart. A tier can be bought only when the current
    /// level is one below it; otherwise the button shows "Upgraded" or the tier still needed. For
    /// example, engine level 1 shows tier 1 as Upgraded, tier 2 for sale at 1700, and tier 3 as
    /// "Upgrade 2 needed".
    /// </summary>
    private void upgradeMenu()
    {
        // Cash is read once per pass and reduced locally after a purchase, so later buttons in the
        // same pass compare against the reduced amount.
        int currentCash = PlayerPrefs.GetInt("PlayerCash");
        int id = upgradeClickedId;

        // Converts the slot into the stored car id, as the Race buttons do; for example, slot 1 on
        // a drag level becomes car 4.
        if (raceType != 0 && raceType != 2 && raceType != 3)
            id += 3;

        // Part index 0 is the engine, 1 the suspension and 2 the weight, as used throughout this
        // method and in setRaceCar.
        if(arcadeData.playerHasPart(id,0)==0)
        {
            if (GUI.Button(buttonUpgradeEngine1, "Upgrade Engine 1 \n18% to engine power\n 800 $") && currentCash>=800)
            {

                arcadeData.partBought(id, 0, 1);
                currentCash -= 800;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
            }
        }
        else
        {

            // Buttons with empty bodies only show the state; clicking them does nothing.
            if (GUI.Button(buttonUpgradeEngine1, "Upgraded"))
            {
             
            }
        }

        if (arcadeData.playerHasPart(id, 0) == 1)
        {
            // A tier is bought only when the button is clicked and the cash is sufficient; the
            // part level is then raised to the tier number.
            if (GUI.Button(buttonUpgradeEngine2, "Upgrade Engine 2 \n25% to engine power\n1700 $") && currentCash>=1700)
            {

                arcadeData.partBought(id, 0, 2);
                currentCash -= 1700;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
            }
        }else if (arcadeData.playerHasPart(id, 0) > 1)
        {

            if (GUI.Button(buttonUpgradeEngine2, "Upgraded"))
            {

            }
        }else
        {
            // Reached only when the engine level is below 1, so tier 2 shows as locked.
            if (arcadeData.playerHasPart(id, 0) < 1)
            {

                if (GUI.Button(buttonUpgradeEngine2, "Upgrade 1 needed"))
                {

                }
            }
        }

        if (arcadeData.playerHasPart(id, 0) == 2)
        {
            if (GUI.Button(buttonUpgradeEngine3, "Upgrade Engine 3 \n30% to engine power\n 2200 $") && currentCash>=2200)
            {

                arcadeData.partBought(id, 0, 3);
                currentCash -= 2200;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
            }
        }
        else if(arcadeData.playerHasPart(id, 0) == 3)
        {
            
            if (GUI.Button(buttonUpgradeEngine3, "Upgraded"))
            {

            }
        }
        else
        {
            if (arcadeData.playerHasPart(id, 0) < 2)
            {
                
                if (GUI.Button(buttonUpgradeEngine3, "Upgrade 2 needed"))
                {

                }
            }
        }

        // Suspension and weight deduct cash before recording the part, while the engine records
        // the part first; both happen in the same pass.
        if (arcadeData.playerHasPart(id, 1) == 0)
        {
            if (GUI.Button(buttonUpgradeSusp1, "Upgrade Suspension 1 \nBetter handling\n600 $") && currentCash>=600)
            {

                currentCash -= 600;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
                arcadeData.partBought(id, 1, 1);

            }
        }
        else
        {

            if (GUI.Button(buttonUpgradeSusp1, "Upgraded"))
            {

            }
        }

        if (arcadeData.playerHasPart(id, 1) == 1)
        {
            if (GUI.Button(buttonUpgradeSusp2, "Upgrade Suspension 2 \nBetter handling\n1000 $") && currentCash>=1000)
            {

                currentCash -= 1000;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
                arcadeData.partBought(id, 1, 2);
            }
        }else if (arcadeData.playerHasPart(id, 1) > 1)
        {
            
            if (GUI.Button(buttonUpgradeSusp2, "Upgraded"))
            {

            }
        }
        else
        {
            if (arcadeData.playerHasPart(id, 1) < 1)
            {

                if (GUI.Button(buttonUpgradeSusp2, "Upgrade 1 needed"))
                {

                }
            }
        }

        if (arcadeData.playerHasPart(id, 1) == 2)
        {
            if (GUI.Button(buttonUpgradeSusp3, "Upgrade Suspension 3 \nBetter handling\n1200 $") && currentCash>=1200)
            {

                currentCash -= 1200;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
                arcadeData.partBought(id, 1, 3);
            }
        }
        else if (arcadeData.playerHasPart(id, 1) > 2)
        {
           
            if (GUI.Button(buttonUpgradeSusp3, "Upgraded"))
            {

            }
        }
        else
        {
            if (arcadeData.playerHasPart(id, 1) < 2)
            {

                if (GUI.Button(buttonUpgradeSusp3, "Upgrade 2 needed"))
                {

                }
            }
        }

        // Weight upgrades follow the same three-tier chain, at 700, 900 and 1100.
        if (arcadeData.playerHasPart(id, 2) == 0)
        {
            if (GUI.Button(buttonUpgradeWeight1, "Upgrade Weight 1 \nReduce weight by 12%\n700 $") && currentCash>=700)
            {

                currentCash -= 700;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
                arcadeData.partBought(id, 2, 1);
            }
        }
        else
        {

            if (GUI.Button(buttonUpgradeWeight1, "Upgraded"))
            {
                
            }
        }

        if (arcadeData.playerHasPart(id, 2) == 1)
        {
            if (GUI.Button(buttonUpgradeWeight2, "Upgrade Weight 2 \nReduce weight by 18%\n900 $") && currentCash>=900)
            {

                currentCash -= 900;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
                arcadeData.partBought(id, 2, 2);
            }
        }
        else if(arcadeData.playerHasPart(id, 2) > 1)
        {
            
            if (GUI.Button(buttonUpgradeWeight2, "Upgraded"))
            {
                
            }
        }
        else
        {
            if (arcadeData.playerHasPart(id, 2) < 1)
            {

                if (GUI.Button(buttonUpgradeWeight2, "Upgrade 1 needed"))
                {

                }
            }
        }

        if (arcadeData.playerHasPart(id, 2) == 2)
        {
            if (GUI.Button(buttonUpgradeWeight3, "Upgrade Weight 3 \nReduce weight by 22%\n1100 $") && currentCash>=1100)
            {
                currentCash -= 1100;
                PlayerPrefs.SetInt("PlayerCash", currentCash);
                arcadeData.partBought(id, 2, 3);
            }
        }
        else if(arcadeData.playerHasPart(id, 2) > 2)
        {
            
            if (GUI.Button(buttonUpgradeWeight3, "Upgraded"))
            {

            }
        }
        else
        {
            if (arcadeData.playerHasPart(id, 2) < 2)
            {

                if (GUI.Button(buttonUpgradeWeight3, "Upgrade 2 needed"))
                {

                }
            }
        }

        // Returns to the car row only; the component stays enabled.
        if (GUI.Button(backRect, "Back"))
        {
            isInUpgradeMenu = false;
        }

    }

    /// <summary>
    /// Stores the car id under "PlayerSetHood", passes it to the CarManager on "CarManagerName",
    /// then copies that car's three part levels into PlayerPrefs.
    /// </summary>
    private void setRaceCar(int carId)
    {
        Debug.Log("Setting player car :" + carId);
        PlayerPrefs.SetInt("PlayerSetHood", carId);
        GameObject manager = GameObject.Find("CarManagerName");
        CarManager carManager = manager.GetComponent<CarManager>();
        carManager.setPlayerCar(carId);
        // The part levels are read with the same shifted car id, so a drag race uses the upgrades
        // bought for cars 3-5.
        PlayerPrefs.SetInt("PlayerSetEngine", arcadeData.playerHasPart(carId,0));
        PlayerPrefs.SetInt("PlayerSetSuspension", arcadeData.playerHasPart(carId, 1));
        PlayerPrefs.SetInt("PlayerSetWeight", arcadeData.playerHasPart(carId, 2));
    }
}
