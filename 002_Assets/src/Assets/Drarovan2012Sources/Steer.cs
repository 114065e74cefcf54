/*
 * Steers a computer car around a loop of waypoints and sets the target speed that OpoGasManager
 * reads. Start collects the scene's numbered waypoint objects, giving each a random sideways
 * offset for this car. Update then turns the front wheels toward the current waypoint at a limited
 * rate, and sets wantedSpeed from the corner geometry near each waypoint. Other code moves the
 * target on through waypointReached and reads positions through the waypoint getters, which wrap
 * around the loop.
 */
using UnityEngine;

public class Steer : MonoBehaviour {
	
	public WheelCollider wheelColliderLeft;
	public WheelCollider wheelColliderRight;
	public GameObject carHood;
	
	
	/// <summary>
	/// World x and z of each waypoint, filled in order from index 0 up to waypointsCount.
	/// </summary>
	private Vector2[] waypoints;
	private int waypointsCount;
	private int actualWaypointId;
	private int maxWaypoints = 50;
	
	private bool  isPlayerCar;
	private float lastSteerValue;
	private float trackXValue;
	
	/// <summary>
	/// Target speed in rigidbody velocity units: 150 on long straights, lower near corners.
	/// </summary>
	public float wantedSpeed = 50f;
	
	// Use this for initialization
	void Start () {
		
		
		waypointsCount = 0;
		actualWaypointId = 0;
		

		trackXValue = carHood.transform.position.x;
		init ();
	}
	
	// Update is called once per frame
	void Update () {
		
		float timeSinceStartup = Time.timeSinceLevelLoad;
		
		// Waits two seconds after level load before steering; the player car is never steered
		// here.
		if(timeSinceStartup < 2)
		{
			return;
		}
		
		
		if(isPlayerCar)
		{
			return;
		}
			Vector3 carRight = carHood.transform.right;
			Vector2 carRightVector;
			
			carRightVector = new Vector2(carRight.x,carHood.transform.right.z);
			
			Vector2 distVector = new Vector2(waypoints[actualWaypointId].x - carHood.transform.position.x , waypoints[actualWaypointId].y - carHood.transform.position.z );
			
			
			// The dot product with the car's right vector is positive when the waypoint lies to
			// the right, and distant waypoints steer harder; a waypoint straight to the right at
			// distance 120 gives 17 × 1 × (20 + 10) / 13 ≈ 39, later clamped to 20.
			float wantedSteer = 17.0f * Vector2.Dot( distVector.normalized, carRightVector.normalized) *  (20 + Mathf.Abs(distVector.magnitude  / 12.0f) )  / 13.0f;  
			
			// The steering angle moves toward the target by at most 32 degrees per second and is
			// then clamped to ±20.
			float calcMargin = 32.0f * Time.deltaTime;
			
			if(lastSteerValue < wantedSteer)
			{
				lastSteerValue += calcMargin;		
			}
			
			if(lastSteerValue > wantedSteer)
			{
				lastSteerValue -= calcMargin;		
			}
			
			if(lastSteerValue > 20)
			{
				lastSteerValue = 20;		
			}
			
			if(lastSteerValue < -20)
			{
				lastSteerValue = -20;		
			}
			
			wheelColliderLeft.steerAngle =  lastSteerValue;
			wheelColliderRight.steerAngle = lastSteerValue;
			
			Vector3 carPosition = carHood.transform.position;
			Vector2 carPositionXZ = new Vector2(carPosition.x, carHood.transform.position.z);
			
			Vector2 distPrev = carPositionXZ - getPrevWaypointVect();
			
			float prevDistance= distPrev.magnitude;
			float currentDistance = (carPositionXZ - getCurentWaypiontVect()).magnitude;
			
			{
				// Within 30 units of the current waypoint the speed comes from the corner ahead;
				// more than 30 from both waypoints it is 150; otherwise the last value is kept.
				if(currentDistance < 30)
				{
					countWantedSpeed();
				}
				else
				{
					if( prevDistance > 30)
					{
						wantedSpeed = 150;
					}
				}
				
			}
	}
	
	public void waypointReached(int waypointId)
	{
		
		// Computer cars advance only when the reported id is their current target, so other
		// trigger reports are ignored; the player's car advances from any id. The new target wraps
		// to 0 after the last waypoint.
		if(actualWaypointId != waypointId)
		{
			if(!isPlayerCar)
			{
				return;
			}
			
		}
		
			actualWaypointId = waypointId + 1;		
		
		if(actualWaypointId >= waypointsCount)
		{
			actualWaypointId = 0;			
		}

	}
	private void init()
	{
		checkPlayerCar();
		
		
		// Waypoints must be named Waypoint0, Waypoint1 and so on without gaps; the search stops at
		// the first missing name or at 50.
		waypoints = new Vector2[maxWaypoints];
		GameObject cpGameObject = null;
		for(int i = 0; i < maxWaypoints; i++)
		{
			cpGameObject = GameObject.Find("Waypoint"+i);
			
			if(cpGameObject == null)
			{
				break;
			}
			float offset = Random.Range(-7f, 7f);
			
			Vector3 oldPos = cpGameObject.transform.position;
			
			// TransformPoint applies the waypoint's scale, so the offset is divided by the scale's
			// size to keep the shift near -7 to 7 world units along local x; the object is moved
			// back afterwards.
			offset /= cpGameObject.transform.lossyScale.magnitude;
			
			cpGameObject.transform.position = cpGameObject.transform.TransformPoint(new Vector3(offset,0,0));
			waypoints[i] = new Vector2(cpGameObject.transform.position.x, cpGameObject.transform.position.z);
			waypointsCount++;
			cpGameObject.transform.position = oldPos;
		}
		
	}
	
	
	private void checkPlayerCar()
	{
		
		GameObject menu = GameObject.Find ("menu");
        LeagueData myData = menu.GetComponent<LeagueData>();
		
		Debug.Log("Leaugue human player name: " + myData.humanPlayerName);
		Debug.Log("Car human player name: " + carHood.name);
		
		if(carHood.name.CompareTo("inRaceCar" + myData.humanPlayerName) == 0)
		{
			isPlayerCar = true;
		}else
		{
			isPlayerCar = false;
		}
		
	}
	
	public Vector2 getCurentWaypiontVect()
	{
		return new Vector2(waypoints[actualWaypointId].x, waypoints[actualWaypointId].y);
	}
	
	
	/// <summary>
	/// When the target is 0, the previous waypoint is the last one, closing the loop.
	/// </summary>
	public Vector2 getPrevWaypointVect()
	{
		int myActualWaypointId = 0;
		
		if(actualWaypointId == 0)
		{
			myActualWaypointId = waypointsCount - 1;
		}else
		{
			myActualWaypointId = actualWaypointId - 1;
		}
		
		
		return new Vector2(waypoints[myActualWaypointId].x, waypoints[myActualWaypointId].y);
	}
	
	public Vector2 getNextWaypiontVect()
	{
		int myActualWaypointId = 0;
		
		if(actualWaypointId >= waypointsCount - 1)
		{
			myActualWaypointId = 0;
		}else
		{
			myActualWaypointId = actualWaypointId + 1;
		}
		
		
		return new Vector2(waypoints[myActualWaypointId].x, waypoints[myActualWaypointId].y);
	}
	
	private void countWantedSpeed()
	{
		Vector2 vec1 = getCurentWaypiontVect() - getPrevWaypointVect();
		Vector2 vec2 = getNextWaypiontVect() - getCurentWaypiontVect();
		float turnAngle = Vector2.Angle(vec1, vec2);
		
		// A straight gives 1900 / 10 = 190; a 90° corner between two 100-unit legs gives (1900 +
		// 2.7 × 141.4) / (10 + 153) ≈ 14.
		wantedSpeed = (1900 + 2.7f * (vec1 - vec2).magnitude) / (10 + 1.7f *  Mathf.Abs(turnAngle));
	}
	
	
	
	
}
