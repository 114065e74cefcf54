using UnityEngine;

public class dynamicRamp : MonoBehaviour {
	
	public GameObject rampGameObject;
	
	public float x;
	
	public float deltaTime;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		x = 0.002f * Mathf.Sin(Time.time);
		
		rampGameObject.transform.RotateAround(Vector3.right, x);
	}
}
