using UnityEngine;

public class infoRemover : MonoBehaviour
{

    public GameObject objectToDestroy;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Time  .timeSinceLevelLoad > 3.5f){
            Object.Destroy(objectToDestroy);
        }
	}
}
