/*
 * Drives the computer-controlled cars' throttle and brake, and puts stuck or fallen cars back on
 * the track. addCar registers a car and starts its AddTorque component by message. After that,
 * update must be called repeatedly; each call handles one car in rotation, comparing its speed
 * with the wantedSpeed from its Steer component and then checking whether it needs a reset. Start
 * should run first, so that the league multipliers are read before the randomized per-car speeds
 * are drawn. Per-car state lives in arrays indexed by the order in which cars were added.
 */
using UnityEngine;
using System.Collections;

public class OpoGasManager
{
	
	/// <summary>
	/// Rotating index 0, 1, 2 that names the car handled by the next update call.
	/// </summary>
	private int interval;
	private ArrayList opoCarsArray = new ArrayList();
	/// <summary>
	/// Seconds each car has been slow or below the track, estimated as described in checkReset;
	/// cleared on reset or once the car moves again.
	/// </summary>
	private float[] opoCarsStuckTimeArray = new float[4];
	private int[] opoCarsGasArray = new int[4];
	private bool addGas = true;
	private float[] opoSlowDownRandomizedArray = new float[4];
	/// <summary>
	/// Each car is visited once every three update calls, so deltaTime is multiplied by this to
	/// approximate the time between visits.
	/// </summary>
	private int frameInterval = 3;
	/// <summary>
	/// Multipliers chosen per league in setSpeeds: the fast one scales speedUp and
	/// randomizeStartSpeed, the slow one scales slowDown, and both stay 1.0 for league ids outside
	/// 0 to 6.
	/// </summary>
	private float leagueIdFastSpeed = 1.0f;
	private float leagueIdSlowSpeed = 1.0f;
	
	
	public OpoGasManager()
	{	
	}
	
	public void Start () {
		
		Debug.Log( "SET SPEEDS ########################################" );	
		setSpeeds();
		for(int i = 0; i < 3; i++)
		{
			opoCarsStuckTimeArray[i] = 0;
			opoCarsGasArray[i] = 0;
			opoSlowDownRandomizedArray[i] = 0;
		}		
		randomizeStartSpeed();
	}
	
	
	/// <summary>
	/// Needs a scene object named menu that carries LeagueData; ids 5 and 6 make the slow
	/// multiplier larger than the fast one.
	/// </summary>
	private void setSpeeds()
	{
		GameObject menu = GameObject.Find ("menu");
        LeagueData myData = menu.GetComponent<LeagueData>();
		int leagueId = myData.LeagueId;
		Debug.Log( "Melvelin log: leagueID = " + leagueId );	
		
		if(leagueId == 0)
		{
			leagueIdFastSpeed = 1.1f;
			leagueIdSlowSpeed = 1.1f;
		}
		
		if(leagueId == 1)
		{
			leagueIdFastSpeed = 0.75f;
			leagueIdSlowSpeed = 0.75f;
		}
		
		if(leagueId == 2)
		{
			leagueIdFastSpeed = 0.9f;
			leagueIdSlowSpeed = 0.9f;
		}
		
		if(leagueId == 3)
		{
			leagueIdFastSpeed = 1.0f;
			leagueIdSlowSpeed = 1.0f;
		}
		
		if(leagueId == 4)
		{
			leagueIdFastSpeed = 1.1f;
			leagueIdSlowSpeed = 1.1f;
		}
		
		if(leagueId == 5)
		{
			leagueIdFastSpeed = 1.1f;
			leagueIdSlowSpeed = 1.2f;
		}
		
		if(leagueId == 6)
		{
			leagueIdFastSpeed = 1.1f;
			leagueIdSlowSpeed = 1.5f;
		}
		
	}
		
	
	/// <summary>
	/// The car takes the next index, which ties it to that slot in every per-car array; speedUp
	/// then draws its first random value.
	/// </summary>
	public void addCar(GameObject carGameObject)
	{
		opoCarsArray.Add(carGameObject);
		Component addTorque = carGameObject.GetComponent("AddTorque");
		addTorque.SendMessage("raceStarted");
		speedUp(carGameObject.name);
		
	}
	
	
	
	
	/// <summary>
	/// Clears only the car list; stuck timers and speed values keep their contents until
	/// overwritten.
	/// </summary>
	public void reset()
	{
		opoCarsArray.Clear();
	}
	
	public void update () 
	{
			// The index increments before use, so the first call handles car 1, then 2, then 0; a
			// car added at index 3 or later is never visited here.
			interval++;
			if(interval > 2)
			{
				interval = 0;
			}
		
			int thisStep = interval;
			
			// Skips a turn when the current index has no car, e.g. with two cars the step landing
			// on 2 does nothing.
			if(thisStep < opoCarsArray.Count )
			{	
				updateOpoCarGas(opoCarsArray[thisStep] as GameObject, opoCarsGasArray[thisStep], thisStep);
				checkReset(interval);
			}
		
	}
	
	
	private void updateOpoCarGas(GameObject opoCarObject, int gas, int carId)
	{
			Component addTorque = opoCarObject.GetComponent("AddTorque");
			
			float speedValue = Mathf.Abs((opoCarsArray[carId] as GameObject).transform.rigidbody.velocity.magnitude);
			
			float wantedSpeed = 0;
			
			// Without a Steer component the target stays 0, so any movement releases the gas and
			// speeds above 8 also brake.
			Steer steerScript = opoCarObject.GetComponent<Steer>();
			if(steerScript != null)
			{
				wantedSpeed = steerScript.wantedSpeed;
			}
			
			// With wantedSpeed 40, a speed of 45 only stops the gas, 50 also brakes, and 35
			// releases the brake and gases; at exactly 40 nothing is sent.
			if(wantedSpeed < speedValue)
			{
				addTorque.SendMessage("GasStop");
			}
			
			if(wantedSpeed < speedValue - 8)
			{
				addTorque.SendMessage("Brake");
			}
			else if(speedValue < wantedSpeed)
			{
				addTorque.SendMessage("BrakeStop");
				addTorque.SendMessage("Gas");
			}
		
	}
	
	
	public void slowDown(string name)
	{
		// Searches the first three slots by car name; the first match gets a new randomized value
		// and the search stops.
		for(int i = 0; i < 3; i++)
		{
			if((opoCarsArray[i] as GameObject).name.CompareTo(name) == 0)
			{
				opoCarsGasArray[i] = -1;
				// Integer Random.Range excludes the upper bound, giving 90 to 99; e.g. 95 / 2.7 ≈
				// 35.2 before the slow multiplier.
				opoSlowDownRandomizedArray[i] = Random.Range(90,100) /2.7f * leagueIdSlowSpeed;
				return;
			}	
		}
	}
	
	
	public void speedUp(string name)
	{
		for(int i = 0; i < 3; i++)
		{
			if((opoCarsArray[i] as GameObject).name.CompareTo(name) == 0)
			{
				opoCarsGasArray[i] = -1;
				// The smaller divisor gives higher values than slowDown: 95 / 2.3 ≈ 41.3 before
				// the fast multiplier.
				opoSlowDownRandomizedArray[i] = Random.Range(90,100) / 2.3f * leagueIdFastSpeed;
				
				return;
			}	
		}
	}
	
	public void randomizeStartSpeed()
	{
		for(int i = 0; i < 4; i++)
		{
			// The integer range 60 to 79 halved gives 30 to 39.5, scaled by the fast multiplier;
			// all four slots are filled however many cars are registered.
			opoSlowDownRandomizedArray[i] = Random.Range(60,80) /2.0f * leagueIdFastSpeed;
		}
	}
	
	
	
	private bool checkReset(int i)
	{
		Vector3 carVelocity = (opoCarsArray[i] as GameObject).rigidbody.velocity;
		
		if(carVelocity.magnitude < 13 || (opoCarsArray[i] as GameObject).transform.position.y < -40)
		{
			// At 60 frames per second each visit adds about 0.0167 × 3 = 0.05 s, so a car must
			// stay below speed 13 for roughly 50 visits before reset; falling below y = -40 resets
			// it at once.
			opoCarsStuckTimeArray[i] = opoCarsStuckTimeArray[i] + Time.deltaTime * frameInterval;
			
			if((opoCarsStuckTimeArray[i] > 2.5f) || (opoCarsArray[i] as GameObject).transform.position.y < - 40)
			{
				resetCar((opoCarsArray[i] as GameObject), i);
				opoCarsStuckTimeArray[i] = 0.0f;
			}
		}else
		{
			opoCarsStuckTimeArray[i] = 0.0f;
		}
		
		return false;
	}
	
	/// <summary>
	/// Cars without Steer are left untouched. Otherwise motion is zeroed and the car is placed 10
	/// units up at its previous waypoint, facing the current one; the waypoint's y component is
	/// world z.
	/// </summary>
	private void resetCar(GameObject car, int trackId)
	{	
		Steer steer = car.GetComponent<Steer>();
		
		if(steer != null)
		{
			
			car.rigidbody.velocity = new Vector3(0, 0, 0);
			car.rigidbody.angularVelocity = new Vector3(0, 0, 0);

			Debug.Log ("Reseting car"+car.name);
			Debug.Log ("Current waypoint x,y = "+steer.getCurentWaypiontVect().x + "," + steer.getCurentWaypiontVect().y);
			Debug.Log ("Prev waypoint x,y = "+steer.getPrevWaypointVect().x + "," + steer.getPrevWaypointVect().y);
			
			car.transform.rotation = Quaternion.identity;
			
			Vector2 curWaypiontVect = steer.getCurentWaypiontVect();
			Vector2 prevWaypiontVect = steer.getPrevWaypointVect();
			
			Vector3 pos = new Vector3( prevWaypiontVect.x , 10 , prevWaypiontVect.y);
			
			Vector3 dir = new Vector3( curWaypiontVect.x , 10 , curWaypiontVect.y);
		
			car.transform.position = pos;
			car.transform.LookAt(dir);
		}
		
	}
	
	
	
	
}
