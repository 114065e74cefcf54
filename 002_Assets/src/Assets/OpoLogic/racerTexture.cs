/*
 * Gives the racer model the suit texture saved for its car: the id stored under OpoSuit plus the
 * car name, 0 when absent, selects the Racer texture in Resources.
 */
using UnityEngine;

public class racerTexture : MonoBehaviour
{	
	
	
	public GameObject racerObject;
	public GameObject carObject;
	

	// Use this for initialization
	void Start ()
	{
		
		Debug.Log("Melvelin log: Car name on texture load = : " + carObject.name);
		
		
		int suitId = PlayerPrefs.GetInt("OpoSuit" + carObject.name);
		Debug.Log("Melvelin log: Texture id = : " + suitId);
		Texture racerText = Resources.Load("Racer" + suitId.ToString()) as Texture;
		
		
		racerObject.renderer.material.SetTexture("_MainTex",racerText);
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
