/*
 * Runs one race from the local player's side. Start binds to the persistent "menu" object's
 * LeagueData and GeneralManager, finds the human car, lays out the GUI as screen percentages and
 * counts the scene's checkpoints. Each Update turns arrow keys and touches into Gas/Brake messages
 * for the car's AddTorque component, which OnGUI binds lazily once the car exists. checkpointEvent
 * advances a per-car checkpoint counter. OnTriggerEnter then uses canFinish to accept a
 * finish-line crossing only after every checkpoint and lap, and reports it to
 * GeneralManager.onCarFinished. raceOver reports the total time, switches OnGUI to the results
 * view, and does this once; quitting or "Count times" first fills in times for cars still racing.
 */
using UnityEngine;
using System.Collections;

public class InRaceManager : MonoBehaviour
{
	/// <summary>
	/// Upper bound when searching for "Checkpoint0", "Checkpoint1" and so on; initCheckpoints stops
	/// at the first index with no such object.
	/// </summary>
	private const int checkpointsNumber = 20;
	public GUIStyle myStyle;
	public GUIStyle myTextStyle;
	private float GuiScaleX;    //0.01 * width
	/// <summary>
	/// One percent of screen height, so a rectangle y of 45*GuiScaleY sits 45% down from the top.
	/// </summary>
	private float GuiScaleY;

	/// <summary>
	/// Only sizes carsIds in Start; initCheckpoints then overwrites it with the league's
	/// NumberOfPlayers, which bounds getCarId's search.
	/// </summary>
	private int maxCars = 6;

	private bool isRaceOver;
	/// <summary>
	/// Seconds since level load plus penaltyTime, refreshed each unpaused Update and mirrored into
	/// raceTimeText for getRaceTime.
	/// </summary>
	private float raceTime;
	public string raceTimeText;
	/// <summary>
	/// Sum of Time.deltaTime over unpaused frames; this is the time passed to onCarFinished and
	/// onRaceOver and shown as TIME.
	/// </summary>
	private float raceTimeDelta;

	/// <summary>
	/// While true, Update returns at once, so no input or timing runs.
	/// </summary>
	private bool isPaused;
	private float savedTimeScale;
	private bool showResults;
	/// <summary>
	/// While true, OnGUI draws only the pause dialog with QUIT and RESUME.
	/// </summary>
	private bool ensureQuit;

	/// <summary>
	/// Set when the human car finishes validly; OnGUI then replaces the HUD with a "Count times"
	/// button until cleared.
	/// </summary>
	private bool playerFinished;

    private LeagueData leaugeData;
	private GeneralManager generalManager;

	private float hSliderValue = 5.0F;

	//gui elements
	private bool showGas;
	//Owning car
    private GameObject car;
    private Component addTorqueScript;

	//penalty
	private float penaltyTime;

	private string backName = "PAUSE";

	/// <summary>
	/// Full object names ("inRaceCar" + player name) of cars already reported as finished, so no
	/// car is reported twice.
	/// </summary>
	private ArrayList finishedCarsArray = new ArrayList();

	//button rectangles
	private Rect buttonBrakeRec;
	private Rect buttonGasRec;
	private Rect buttonResetRec;
	private Rect buttonBackRec;
	private Rect buttonPauseRec;
	private Rect buttonPlayerFinishedRec;
	private Rect buttonLapsRec;
	/// <summary>
	/// Completed laps per car index from getCarId; sized for four cars.
	/// </summary>
	private int[] lapsDone;

	/// <summary>
	/// Both flags are rebuilt from scratch every frame by checkGasBrake.
	/// </summary>
	private bool gasOnUpdate;
	private bool brakeOnUpdate;

	private Vector3 gasVect;

	//checkpoint stuff
	private int[] checkpointsArray; 	//current checkpoints for all cars
	/// <summary>
	/// Index of the highest consecutive Checkpoint object found; a counter above it means the car
	/// has passed them all in order.
	/// </summary>
	private int lastCheckpoint; 		//last checkpoint no
	private string[] carsIds; 			//the id's of cars (playercars && AIcars) in race
	private SteerControl steerControl;
	private ShowSpeed showSpeed;

	/// <summary>
	/// One-based lap shown in the HUD for the human car, advanced by canFinish and capped at
	/// lapsTotal.
	/// </summary>
	private int lapToShow;
	private int lapsTotal;
	private bool showLapsIfo;

	private Texture brakeText;
	private Texture gasText;

    void Start()
    {
		// For example, on a 1280x720 screen GuiScaleX is 12.8 and GuiScaleY is 7.2, so
		// buttonBackRec starts at x = 85*12.8 = 1088 and y = 5*7.2 = 36.
		GuiScaleX = Screen.width/100f;
		GuiScaleY = Screen.height/100f;
		brakeText = Resources.Load("brakePedal") as Texture;
		gasText = Resources.Load("gasPedal") as Texture;
		lapsDone = new int[4];
		for(int i=0;i<4;i++)
		{
			lapsDone[i] = 0;
		}
		Debug.Log("STARTING RACE !!!!!!!!!!!!!!!!!!!!!");
		checkpointsArray = new int[checkpointsNumber];
		carsIds = new string[maxCars];
		brakeOnUpdate = false;
		gasOnUpdate = false;
		playerFinished = false;
		finishedCarsArray.Clear();
		penaltyTime = 0;
		isPaused = false;
		raceTimeDelta = 0f;
		isRaceOver = false;
		showResults = false;

        // Start needs a GameObject named "menu" that carries LeagueData and GeneralManager; their
        // results are used without null checks.
        GameObject menu = GameObject.Find ("menu");
        leaugeData = menu.GetComponent<LeagueData>();
		generalManager = menu.GetComponent<GeneralManager>();
		myStyle = generalManager.myStyle;
		myTextStyle = generalManager.myTextStyle;
        MenuCreator menuCreator = menu.GetComponent<MenuCreator>();

		showGas = true;
		// The car may not exist yet at Start; OnGUI keeps searching until it finds the car and its
		// AddTorque component.
		car = GameObject.Find("inRaceCar"+leaugeData.humanPlayerName);
		if(car)
		{
			Debug.Log("Car != null");
	        steerControl = car.GetComponent<SteerControl>();
			steerControl.enabled = true;
			showSpeed = car.GetComponent<ShowSpeed>();
		}
		else
		{
			Debug.Log("Car == null");
		}
		ensureQuit = false;

		//button rectangles
    	buttonBrakeRec = new Rect(75*GuiScaleX, 74*GuiScaleY, 20*GuiScaleX ,24*GuiScaleY);
		buttonGasRec = new Rect(77*GuiScaleX, 45*GuiScaleY, 20*GuiScaleX ,38*GuiScaleY);
		buttonResetRec = new Rect(3*GuiScaleX, 24*GuiScaleY, 14*GuiScaleX ,14*GuiScaleY);
		buttonBackRec = new Rect(85*GuiScaleX, 5*GuiScaleY, 12*GuiScaleX ,14*GuiScaleY);
		buttonPauseRec = new Rect(3*GuiScaleX, 5*GuiScaleY, 14*GuiScaleX ,14*GuiScaleY);
		buttonLapsRec = new Rect(85*GuiScaleX, 24*GuiScaleY, 12*GuiScaleX ,7*GuiScaleY);
		buttonPlayerFinishedRec = new Rect(45*GuiScaleX, 45*GuiScaleY, 30*GuiScaleX ,12*GuiScaleY);

		gasVect = new Vector3(360,450,0);
		// Needs carsIds and checkpointsArray to be allocated first.
		initCheckpoints();
		lapToShow = 1;
		lapsTotal = generalManager.arcadeData.levels[generalManager.arcadeData.racingLevel].laps;
		// Levels whose type is below 2 show the lap counter; all others hide it.
		if(generalManager.arcadeData.levels[generalManager.arcadeData.racingLevel].type < 2)
		{
			showLapsIfo = true;
		}
		else
		{
			showLapsIfo = false;
		}
    }

    /// <summary>
    /// Each early return hides everything below it, in this order: pause dialog, then
    /// finished-player button, then results screen, then driving HUD.
    /// </summary>
    void OnGUI()
    {
		if(isRaceOver)
			backName = "NEXT";
		else
			backName = "PAUSE";
		if(!ensureQuit)
		{
        	if(GUI.Button(buttonBackRec, backName))
        	{
				// During a race the button pauses: timeScale drops to 0, AddTorque gets "pause",
				// and the confirmation dialog opens from the next GUI pass.
				if(!isRaceOver)
				{
					isPaused = true;
					savedTimeScale = Time.timeScale;
					Time.timeScale = 0;
					if(addTorqueScript != null)
					{
						addTorqueScript.SendMessage("pause");
					}
					ensureQuit = true;
					return;
				}
				// After the race it advances: the scene loads, InGameGUI is told "raceOver", and
				// raceOver only re-sends "raceOver" to AddTorque because isRaceOver is already
				// set. Disabling this component stops OnGUI and Update.
				Application.LoadLevel("VelnefenTest2");

				GameObject menu = GameObject.Find ("menu");
				Component ingame = menu.GetComponent( "InGameGUI" );
				ingame.SendMessage("raceOver");
				raceOver();
				this.enabled = false;
				if(generalManager)
				{
					generalManager.showLeagueOver = false; 
				}
			}
		}
		else
		{
			GUI.Box(new Rect(38*GuiScaleX,38*GuiScaleY,44*GuiScaleX,30*GuiScaleY), string.Empty);
			GUI.Label(new Rect(40*GuiScaleX,40*GuiScaleY,40*GuiScaleX,15*GuiScaleY), "Race paused", myTextStyle);
			if(GUI.Button(new Rect(46*GuiScaleX,55*GuiScaleY,13*GuiScaleX,10*GuiScaleY), "QUIT RACE!"))
			{

				// Outside demolition mode this already calls raceOver with the real time. In
				// demolition mode it returns early, so the 3000 set below is the time reported.
				calculateUnfinishedTimes();
				Application.LoadLevel("VelnefenTest2");
	
				GameObject menu = GameObject.Find ("menu");
				Component ingame = menu.GetComponent("InGameGUI");
				ingame.SendMessage("raceOver");

				if(!isRaceOver)
				{
					raceTimeDelta = 3000;
				}
				raceOver();
				ensureQuit = false;
				isPaused = false;
				// Restores the time scale saved on pause, so the next scene does not start frozen.
				Time.timeScale = savedTimeScale;
				this.enabled = false;
			}
			if(GUI.Button(new Rect(64*GuiScaleX,55*GuiScaleY,13*GuiScaleX,10*GuiScaleY), "RESUME"))
			{
				ensureQuit = false;
				isPaused = false;
				Time.timeScale = savedTimeScale;
				if(addTorqueScript != null)
				{
					addTorqueScript.SendMessage("resume");
				}
			}
			return;
		}

		if(showLapsIfo)
		{
			GUI.Box(buttonLapsRec, string.Empty);
			GUI.Label (buttonLapsRec, "LAP "+lapToShow+"/"+lapsTotal, myTextStyle);
		}

		// The human car is done but others still race; the button ends the race by estimating
		// their times.
		if(playerFinished)
		{
			if(GUI.Button(buttonPlayerFinishedRec, "Count times"))
			{
				calculateUnfinishedTimes();
			}
			return;
		}

		if(showResults)
		{
			// The bonus grows with arcadePrevPoints (3 gives 200, 2 gives 400, 1 gives 700,
			// anything else 0) and is subtracted only from the prize of the place the human takes
			// now. With prevPoints 2, first place shows 700-400=300$ and second place shows
			// 400-400=0$.
			int bonus = 0;
			int prevPoints = leaugeData.arcadePrevPoints;
			Debug.Log("Prev pos = "+prevPoints);
			if(prevPoints == 3)
			{
				bonus = 200;
			}
			else if(prevPoints == 2)
			{
				bonus = 400;
			}
			else if(prevPoints == 1)
			{
				bonus = 700;
			}
			// Reads four rows of raceResults, so it must hold at least four entries.
			for(int i=0; i<4; i++)
			{
				float yOffset = (50f+(i*5))*GuiScaleY;
				GUI.Label(new Rect(40*GuiScaleX, yOffset, 20*GuiScaleX ,20*GuiScaleY), leaugeData.raceResults[i].name, myTextStyle);
				GUI.Label(new Rect(60*GuiScaleX, yOffset, 9*GuiScaleX ,20*GuiScaleY), string.Format ("{0:0.00}", leaugeData.raceResults[i].time), myTextStyle);
			}
			if(leaugeData.raceResults[0].name.CompareTo(leaugeData.humanPlayerName) == 0)
			{
				GUI.Label(new Rect(72*GuiScaleX, 50*GuiScaleY, 10*GuiScaleX ,20*GuiScaleY), (700-bonus).ToString() + "$", myTextStyle);
			}
			else
			{
				GUI.Label(new Rect(72*GuiScaleX, 50*GuiScaleY, 10*GuiScaleX ,20*GuiScaleY), " 700 $", myTextStyle);
			}
			if(leaugeData.raceResults[1].name.CompareTo(leaugeData.humanPlayerName) == 0)
			{
				int prize = 400-bonus;
				// Clamped because the bonus can exceed this prize, for example 200-700.
				if(prize < 0)
				{
					prize = 0;
				}
				GUI.Label(new Rect(72*GuiScaleX, 55*GuiScaleY, 10*GuiScaleX ,20*GuiScaleY), prize.ToString() + "$", myTextStyle);
			}
			else 
			{
				GUI.Label(new Rect(72*GuiScaleX, 55*GuiScaleY, 10*GuiScaleX ,20*GuiScaleY), " 400 $", myTextStyle);
			}
			if(leaugeData.raceResults[2].name.CompareTo(leaugeData.humanPlayerName) == 0)
			{
				int prize = 200-bonus;
				if(prize < 0)
				{
					prize = 0;
				}
				GUI.Label(new Rect(72*GuiScaleX, 60*GuiScaleY, 10*GuiScaleX ,20*GuiScaleY), prize.ToString() + "$", myTextStyle);
			}
			else
			{
				GUI.Label(new Rect(72*GuiScaleX, 60*GuiScaleY, 10*GuiScaleX ,20*GuiScaleY), " 200 $", myTextStyle);
			}
			GUI.Label(new Rect(72*GuiScaleX, 65*GuiScaleY, 10*GuiScaleX ,20*GuiScaleY), " 0 $", myTextStyle);
			// Shown only in league mode, once GeneralManager flags the league as over; position 1
			// earns 1000 $, position 2 earns 500 $, and any other position earns 0.
			if(generalManager && generalManager.showLeagueOver && !generalManager.isArcadeMode)
			{
				GUI.Label(new Rect(5*GuiScaleX, 46*GuiScaleY, 45*GuiScaleX ,20*GuiScaleY), "You finished league on position: "+generalManager.leaugePos, myTextStyle);
				int leagueBonus = 0;
				if(generalManager.leaugePos == 1)
				{
					leagueBonus = 1000;
				}
				if(generalManager.leaugePos == 2)
				{
					leagueBonus = 500;
				}
				if(generalManager.leaugePos == 3)
				{
					leagueBonus = 0;
				}
				GUI.Label(new Rect(5*GuiScaleX, 58*GuiScaleY, 30*GuiScaleX ,20*GuiScaleY), "Bonus: "+leagueBonus+" $", myTextStyle);
			}
			return;
		}
		// The pedals are images only; presses are detected by the touch zones in checkGasBrake.
		GUI.DrawTexture(buttonGasRec, gasText, ScaleMode.StretchToFill, true, 10.0F);
		GUI.DrawTexture(buttonBrakeRec, brakeText, ScaleMode.StretchToFill, true, 10.0F);
        // Lifts the car 10 units above its previous waypoint, faces it toward the current one and
        // stops all motion. Waypoint vectors map x to world x and y to world z.
        if (GUI.Button(buttonResetRec, "Reset Car"))
        {
			if(car != null)
			{
				Steer steer = car.GetComponent<Steer>();
				if(steer != null)
				{
			        car.transform.rotation = Quaternion.identity;
					Vector2 nextWayPointVect = steer.getCurentWaypiontVect();
					Vector2 prevWayPointVect = steer.getPrevWaypointVect();
					car.transform.Translate(Vector3.up * 10);
					Vector3 prevPos = new Vector3(prevWayPointVect.x, 10, prevWayPointVect.y);
					Vector3 nextPos = new Vector3(nextWayPointVect.x, 10, nextWayPointVect.y);
					car.transform.position = prevPos;
					car.transform.LookAt(nextPos);
					car.rigidbody.velocity = new Vector3(0,0,0);
					car.rigidbody.angularVelocity = new Vector3(0,0,0);
				}
			}
        }
		// Retried on every GUI pass until AddTorque is found; "raceStarted" is therefore sent only
		// once, on the pass that binds it.
		if(addTorqueScript == null)
		{
			GameObject menu = GameObject.Find ("menu");
			LeagueData ld = menu.GetComponent<LeagueData>();
			car = GameObject.Find("inRaceCar"+ld.humanPlayerName);
			if(car != null)
			{
				addTorqueScript = car.GetComponent("AddTorque");
				steerControl = car.GetComponent<SteerControl>();
				steerControl.enabled = true;
				showSpeed = car.GetComponent<ShowSpeed>();
				showSpeed.enabled = true;
			}
			if(addTorqueScript)
			{
				addTorqueScript.SendMessage( "raceStarted" );
			}
		}
			
		// Rounded to whole seconds.
		GUILayout.Label ("TIME:"+string.Format ("{0:0}", raceTimeDelta), myTextStyle);
		if(isPaused)
		{
	        if (GUI.Button(new Rect(3*GuiScaleX, 5*GuiScaleY, 20*GuiScaleX, 30*GuiScaleY), "Resume button"))
	        {
				isPaused = false;
				Time.timeScale = savedTimeScale;
				if(addTorqueScript != null)
				{
					addTorqueScript.SendMessage("resume");
				}
	        }
		}
    }

	/// <summary>
	/// Touch positions are in pixels from the bottom-left corner, unlike GUI rectangles, which are
	/// measured from the top. The gas zone (28–57% up) is therefore 43–72% down the screen, and the
	/// brake zone is the bottom 28%. On a 720-pixel-high screen, gas accepts touches with y from
	/// 201.6 up to 410.4.
	/// </summary>
	void checkGasBrake()
	{
		gasOnUpdate = false;
		brakeOnUpdate = false;
		if(Input.GetKey(KeyCode.UpArrow))
		{
			gasOnUpdate = true;
		}
		if(Input.GetKey(KeyCode.DownArrow))
		{
			brakeOnUpdate = true;
		}
		foreach(Touch t in Input.touches)
		{
			if(t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended)
			{
				if(t.position.y >= 28*GuiScaleY && t.position.y < 57*GuiScaleY && t.position.x > 74*GuiScaleX && t.position.x < 100*GuiScaleX)
				{
					gasOnUpdate = true;
				}
				if(t.position.y < 28*GuiScaleY && t.position.y > 0 && t.position.x > 66*GuiScaleX && t.position.x < 100*GuiScaleX)
				{
					brakeOnUpdate = true;
				}
			}
	    }
	}

    /// <summary>
    /// Every unpaused frame sends exactly one of Gas/GasStop and one of Brake/BrakeStop, so
    /// AddTorque always sees the current pedal state.
    /// </summary>
    void Update()
    {
		if(isPaused)
		{
			return;
		}
		checkGasBrake();
		raceTimeDelta += Time.deltaTime;
		raceTime = Time.timeSinceLevelLoad+penaltyTime;
		raceTimeText = "" + raceTime;
		if (gasOnUpdate)
		{
			if(addTorqueScript != null)
			{
				addTorqueScript.SendMessage( "Gas" );
			}
			// The engine sound starts on gas only when it is not already playing, so holding gas
			// does not restart it each frame.
			if(car != null && !car.audio.isPlaying)
			{
				car.audio.Play();
			}
		}
		else
		{
			if(addTorqueScript != null)
			{
				addTorqueScript.SendMessage( "GasStop" );
			}
		}
		if (brakeOnUpdate)
		{
			if(addTorqueScript != null)
			{
				addTorqueScript.SendMessage( "Brake" );
			}
		}
		else
		{
			if(addTorqueScript != null)
			{
				addTorqueScript.SendMessage( "BrakeStop" );
			}
		}
    }

    /// <summary>
    /// AddTorque gets "raceOver" on every call; the rest runs once, guarded by isRaceOver. It
    /// reports raceTimeDelta+penaltyTime and disables steering and the speed display, which must
    /// have been found.
    /// </summary>
    void raceOver()
    {
		if(addTorqueScript != null)
		{
			addTorqueScript.SendMessage("raceOver");
		}
		if(isRaceOver)
			return;
		isRaceOver = true;
		GameObject menu = GameObject.Find ("menu");
		GeneralManager gm = menu.GetComponent<GeneralManager>();
		gm.onRaceOver(raceTimeDelta+penaltyTime);
		showResults = true;
		ensureQuit = false;
		steerControl.enabled = false;
		showSpeed.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
		if(isRaceOver)
			return;
        // The finish-line trigger counts only car objects, and never counts the same car twice.
        if(other.name.StartsWith("inRaceCar") != true)
		{
			return;
		}
		if(finishedCarsArray.Contains(other.gameObject.name))
		{
			return;
		}

		Debug.Log ("Finish line crossed "+other.name);

		//check if can finish - last checkpoint and laps
		if(!canFinish(other.name))
		{
			Debug.Log ("Can finished returned false");
			return;
		}
		Debug.Log ("Can finished returned true");
		GameObject menu = GameObject.Find ("menu");
		GeneralManager generalManager = menu.GetComponent<GeneralManager>();
		// Substring(9) strips the nine-character "inRaceCar" prefix, leaving the player name.
		generalManager.onCarFinished(other.gameObject.name.Substring(9), raceTimeDelta);
		finishedCarsArray.Add(other.gameObject.name);
		LeagueData ld = menu.GetComponent<LeagueData>();
		if(other.gameObject.name.CompareTo("inRaceCar"+leaugeData.humanPlayerName) == 0)
		{
			playerFinished = true;
		}

		// The race ends once every league player has finished; playerFinished is cleared so OnGUI
		// shows results instead of the "Count times" button.
		if(finishedCarsArray.Count >= ld.NumberOfPlayers)
		{
			playerFinished = false;
			raceOver();
		}
    }

	public string getRaceTime()
	{
		return raceTimeText;
	}

	/// <summary>
	/// For each standings entry not yet finished, the human car gets 100000, ranking it behind any
	/// real time. An AI car gets raceTimeDelta plus a random amount between 1.5 and its z position
	/// / 10. Example: raceTimeDelta 80 and z 200 give a time between 81.5 and 100; Abs keeps the
	/// added amount positive for negative z. In demolition mode it returns before raceOver.
	/// </summary>
	public void calculateUnfinishedTimes()
	{
		playerFinished = false;

		GameObject menu = GameObject.Find ("menu");
        LeagueData ld = menu.GetComponent<LeagueData>();
		GeneralManager gm = menu.GetComponent<GeneralManager>();
		if(gm.arcadeData.inDemolitionMode())
		{
			return;
		}
		for(int i=0; i<ld.NumberOfPlayers; i++)
		{
			if(!(finishedCarsArray.Contains("inRaceCar"+ld.standings[i].name)))
			{
				if(ld.standings[i].name.CompareTo(ld.humanPlayerName) == 0)
				{
					gm.onCarFinished(ld.standings[i].name, 100000);
					finishedCarsArray.Add("inRaceCar"+ld.standings[i].name);
				}
				else
				{
					GameObject car = GameObject.Find("inRaceCar"+ld.standings[i].name);
					gm.onCarFinished(ld.standings[i].name, raceTimeDelta+Mathf.Abs(Random.Range(1.5f, car.transform.position.z/10f)));
					finishedCarsArray.Add("inRaceCar"+ld.standings[i].name);
				}
			}
		}
		raceOver();
	}

	/// <summary>
	/// carsIds follows standings order, and that index is the car id used for checkpointsArray and
	/// lapsDone. Only the first lastCheckpoint+1 entries of checkpointsArray are zeroed here.
	/// </summary>
	private void initCheckpoints()
	{
		GameObject menu = GameObject.Find ("menu");
        LeagueData ld = menu.GetComponent<LeagueData>();
		maxCars = ld.NumberOfPlayers;
		for(int i=0; i<ld.NumberOfPlayers; i++)
		{
			carsIds[i] = "inRaceCar"+ld.standings[i].name;
			Debug.Log("Car id: "+carsIds[i]);
		}
		for(int i=0; i<checkpointsNumber; i++)
		{
			GameObject go = GameObject.Find("Checkpoint"+i);
			if(go == null)
			{
				break;
			}
			lastCheckpoint = i;
			checkpointsArray[i] = 0;
		}
	}

	/// <summary>
	/// A car's counter advances only when it hits the checkpoint equal to its counter, so
	/// checkpoints count only in order from 0. With lastCheckpoint 5, hitting Checkpoint5 makes the
	/// counter 6 and adds a lap. No checkpoint carries index 6, so the counter then stays at 6
	/// until the finish line.
	/// </summary>
	public void checkpointEvent(string carName, int checkpointId)
	{
		int carId = getCarId(carName);
		if(carId > -1 && checkpointsArray[carId] == checkpointId)
		{
			checkpointsArray[carId]++;
			if(checkpointsArray[carId] > lastCheckpoint)
			{
				lapsDone[carId]++;
			}
		}
	}

	/// <summary>
	/// Linear search over the first maxCars ids; returns -1 when the name is not found.
	/// </summary>
	private int getCarId(string carName)
	{
		int carId = -1;
		for(int i=0; i<maxCars; i++)
		{
			if(carsIds[i] != null && carsIds[i].CompareTo(carName) == 0)
			{
				carId = i;
				break;
			}
		}
		return carId;
	}
	/// <summary>
	/// At the finish line, a car that has passed every checkpoint counts a completed lap for the
	/// HUD (human car only). It finishes when lapsDone has reached the level's laps; with 3 laps,
	/// it finishes on the crossing after the third full sequence. Otherwise, including crossings
	/// with checkpoints still missing, the counter resets to 0 for the next lap.
	/// </summary>
	private bool canFinish(string carName)
	{
		int carId = getCarId(carName);
		Debug.Log("Can finishe, last checkpoint: "+lastCheckpoint+"Current checkpoint: "+checkpointsArray[carId]);
		if(carId > -1 && checkpointsArray[carId] > lastCheckpoint)
		{
			GameObject menu = GameObject.Find ("menu");
			GeneralManager generalManager = menu.GetComponent<GeneralManager>();
			Debug.Log("Laps in const: "+generalManager.arcadeData.levels[generalManager.arcadeData.racingLevel].laps+"Laps done:"+lapsDone[carId]);
			if(carName.CompareTo("inRaceCar"+leaugeData.humanPlayerName) == 0)
			{
				Debug.Log("Car name: "+carName);
				lapToShow++;
				if(lapToShow > lapsTotal)
				{
					lapToShow = lapsTotal;
				}
			}
			if(generalManager.arcadeData.levels[generalManager.arcadeData.racingLevel].laps <= lapsDone[carId])
			{
				return true;
			}
		}
		checkpointsArray[carId] = 0;
		return false;
	}

	/// <summary>
	/// The time argument is ignored; raceOver reports raceTimeDelta+penaltyTime.
	/// </summary>
	public void demolitionOver(float time)
	{
		raceOver();
	}
}
