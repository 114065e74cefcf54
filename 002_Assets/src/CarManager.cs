/*
 * Spawns the player's car with a follow camera and moves that camera every frame. Start picks the
 * car from the PlayerSetHood pref and renames this object to "CarManagerName"; ArcadeMenu finds it
 * by that name to rename currentCar. The public instantiate methods and setPlayerCar each replace
 * currentCar and create a new camera from gameCamera. setPlayerCar also turns off steering input
 * and the speed display. Update places currentCamera relative to currentCar, so both must be set
 * by the spawn in Start.
 */
using UnityEngine;

public class CarManager : MonoBehaviour {
	public GameObject car;
	public GameObject car2;
        public GameObject car3;
        public GameObject car4;
        public GameObject car5;
        public GameObject car6;
        
	public GameObject gameCamera;
	
	public GameObject racer1;
	public GameObject racer2;
	
	public GameObject currentCar;
	public GameObject currentRacer;
	public GameObject currentCamera;
        
	private bool instCar1;
	private bool instCar2;
        private bool instCar3;
        private Vector2 oldCamPosXZ;

	public Transform target;
	public float height	= 3.0f;
	public float positionDamping = 3.0f;
	public float velocityDamping = 3.0f;
	public float distance = 22.0f;
	
	public LayerMask ignoreLayers = -1;
	
	private RaycastHit hit = new RaycastHit();
	private Vector3 prevVelocity = Vector3.zero;
	private LayerMask raycastLayers = -1;
	private Vector3 currentVelocity = Vector3.zero;
	
	
	// Use this for initialization
	void  Start (){
		// The raycast mask is every layer not in ignoreLayers.
		raycastLayers = ~ignoreLayers;
		instCar1 = false;
		instCar2 = false;
		instCar3 = false;

        InstantiateOnStart();

        name = "CarManagerName";
        
        oldCamPosXZ = new Vector2(0,0);
    }

    public void instantiatePlayerCar(){
		Vector3 position =  new Vector3 (94.5f,3, 0f);
		// instCar1 to instCar3 record which of the three fixed-position spawns is current, so
		// calling the same method twice creates nothing new.
		if(instCar1)
			return;
		
		if(instCar2){
			Destroy(currentCar);
			instCar2 = false;
		}
                
                if(instCar3){
			Destroy(currentCar);
			instCar2 = false;
		}
		currentCar = Instantiate(car, position, Quaternion.identity) as GameObject;
		
		GameObject menu = GameObject.Find("menu");
		LeagueData leagueData = menu.GetComponent <LeagueData> ();
		currentCar.name = "inRaceCar" + leagueData.humanPlayerName;
		
		var v = currentCar.transform.position;
		// Puts the camera 145 units left, 35 up and 50 back from the car spawned at (94.5, 3, 0).
		position =  new Vector3 (v.x-145,currentCar.transform.position.y+35, currentCar.transform.position.z-50);

		currentCamera = Instantiate(gameCamera, position, Quaternion.identity) as GameObject;
		instCar1 = true;
		instCar2 = false;
                instCar3 = false;
	}
	
	public void instantiatePlayerCar2(){
		if(instCar2)
			return;
		
		if(instCar1){
			Destroy(currentCar);
			instCar1 = false;
		}
                
                if(instCar3){
			Destroy(currentCar);
			instCar3 = false;
		}
		
		Vector3 position =  new Vector3 (94.5f,3, 0f);
		// Uses the car3 prefab, while instantiatePlayerCar3 uses car2.
		currentCar = Instantiate(car3, position, Quaternion.identity) as GameObject;
		
		GameObject menu = GameObject.Find("menu");
		LeagueData leagueData = menu.GetComponent <LeagueData> ();
		currentCar.name = "inRaceCar" + leagueData.humanPlayerName;
		
		var v = currentCar.transform.position;
		position =  new Vector3 (v.x-145,currentCar.transform.position.y+35, currentCar.transform.position.z-50);
		
		currentCamera = Instantiate(gameCamera, position, Quaternion.identity) as GameObject;
		instCar2 = true;
		instCar1 = false;
                instCar3 = false;
	}
        
        public void instantiatePlayerCar3(){
		if(instCar3)
			return;
		
		if(instCar1){
			Destroy(currentCar);
			instCar1 = false;
		}
                
                if(instCar2){
			Destroy(currentCar);
			instCar2 = false;
		}
                
		Vector3 position =  new Vector3 (94.5f,3, 0f);
		currentCar = Instantiate(car2, position, Quaternion.identity) as GameObject;
		
		GameObject menu = GameObject.Find("menu");
		LeagueData leagueData = menu.GetComponent <LeagueData> ();
		currentCar.name = "inRaceCar" + leagueData.humanPlayerName;
		
		var v = currentCar.transform.position;
		position =  new Vector3 (v.x-145,currentCar.transform.position.y+35, currentCar.transform.position.z-50);
		
		currentCamera = Instantiate(gameCamera, position, Quaternion.identity) as GameObject;
		instCar2 = false;
		instCar1 = false;
                instCar3 = true;
	}
	
	private void instantiatePlayerCarX(int id){
            // Removes the old car and its camera together before spawning.
            if(currentCar != null){
		Destroy(currentCar);
		Destroy(currentCamera);
		instCar1 = false;
            }
		
            Vector3 position =  new Vector3 (94.5f, 3, -40f);
            // Ids 0 to 5 choose car, then car2 to car6 in order. The spawn point is 40 units
            // further back in z than in the three methods above.
            if(id == 0){
                currentCar = Instantiate(car, position, Quaternion.identity) as GameObject;
            }else if(id == 1){
                currentCar = Instantiate(car2, position, Quaternion.identity) as GameObject;
            }else if(id == 2){
                currentCar = Instantiate(car3, position, Quaternion.identity) as GameObject;
            }else if(id == 3){
                currentCar = Instantiate(car4, position, Quaternion.identity) as GameObject;
            }else if(id == 4){
                currentCar = Instantiate(car5, position, Quaternion.identity) as GameObject;
            }else if(id == 5){
                currentCar = Instantiate(car6, position, Quaternion.identity) as GameObject;
            }
		
            GameObject menu = GameObject.Find("menu");
            LeagueData leagueData = menu.GetComponent <LeagueData> ();

            Steer steer = currentCar.GetComponent <Steer> ();
            SteerControl steerControl = currentCar.GetComponent <SteerControl> ();
            // The car is told it is active, but its SteerControl and ShowSpeed are turned off, so
            // it sits with no player input and no speed display.
            steerControl.SendMessage("setActive", true);
            steerControl.enabled = false;
            ShowSpeed showSpeed = currentCar.GetComponent <ShowSpeed> ();
            showSpeed.enabled = false;
            
            // Takes the name from PlayerPrefs, so the car is named "inRaceCar" plus the saved
            // player name even if LeagueData had not been filled yet.
            leagueData.humanPlayerName = PlayerPrefs.GetString("HumanPlayerName");
            currentCar.name = "inRaceCar" + leagueData.humanPlayerName;
            Debug.Log("Leaugue human player name: " + leagueData.humanPlayerName);
            
            var v = currentCar.transform.position;
            position =  new Vector3 (v.x, currentCar.transform.position.y+6, currentCar.transform.position.z-22);

            currentCamera = Instantiate(gameCamera, position, Quaternion.identity) as GameObject;

            // The camera starts 6 units above and 22 behind the car along world z.
            oldCamPosXZ = new Vector2(position.x, position.z);
            target = currentCar.transform;
            
	}
	
	// Update is called once per frame
	void Update ()
{
                    setCameraPosition();
	}
        
        void setCameraPosition(){
            
            // Rebuilds the camera pose from the car each frame. The second Translate is relative
            // to the car, so the camera lands 22 units behind the car's nose whatever way it
            // faces.
            currentCamera.transform.position = currentCar.transform.position;
            currentCamera.transform.Translate(Vector3.forward * -22.0f, currentCar.transform);
            // Moves by carY + 6 - cameraY, which leaves the camera exactly 6 units above the car.
            currentCamera.transform.Translate(Vector3.up * (currentCamera.transform.position.y * -1 + currentCar.transform.position.y + 6.0f));
            
            // Each horizontal velocity part is clamped to [-5, 5] and halved, so the camera trails
            // by at most 2.5 units per axis. A velocity x of 12 becomes 5, giving an offset of
            // -2.5.
            float x = currentCar.rigidbody.velocity.x;
                    
            if(x > 5.0f)
                    x = 5.0f;
            
            if(x < -5.0f)
                    x = -5.0f;
            
            float z = currentCar.rigidbody.velocity.z;

            if(z > 5.0f)
                    z = 5.0f;
            if(z < -5.0f)
                    z = -5.0f;
            
            Vector3 targetOffset = new Vector3(x * -0.5f, 0, z * -0.5f);
            
            // With no space argument, this Translate uses the camera's own axes.
            currentCamera.transform.Translate(targetOffset);
            
            // Parenting for a moment makes localPosition relative to the car. When its local x is
            // above -7, the camera is moved along the car's forward axis by -7 minus that value; a
            // local x of -3, for example, gives -4.
            currentCamera.transform.parent = currentCar.transform;

            if( currentCamera.transform.localPosition.x > -7.0f )
                currentCamera.transform.Translate(Vector3.forward * (-7.0f - currentCamera.transform.localPosition.x), currentCar.transform);

            // Unparented again, so between updates the camera is not carried by the car's
            // transform.
            currentCamera.transform.parent = null;

            Vector3 position = new Vector3(currentCar.transform.position.x, currentCar.transform.position.y, currentCar.transform.position.z);
                    
            currentCamera.transform.LookAt(position);
            
        }

    public void setPlayerCar(int carId){
        instantiatePlayerCarX(carId);
    }
    
    void InstantiateOnStart(){

        // GetInt returns 0 for a missing key, which selects the first prefab.
        int carId = PlayerPrefs.GetInt("PlayerSetHood");
        setPlayerCar(carId);
    }

}
