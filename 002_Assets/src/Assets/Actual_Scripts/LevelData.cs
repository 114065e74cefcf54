/*
 * Holds one level's settings as public fields and has no behaviour.
 */
using UnityEngine;

public class LevelData {
	public int
		id;
	public string
		scene;
	public int
		points;
	public bool
		isNew,
		locked;
	public int[]
		cars;
	public int 
		stage;
	public int
		type;
	public float[]
		times;
	public int
		laps;
}
