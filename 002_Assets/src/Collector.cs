using UnityEngine;
using System;

/// <summary>
/// Counts objects named block0, block1, … and ends the race through the finish's InRaceManager once
/// all have been touched.
/// </summary>
public class Collector : MonoBehaviour {
    public GameObject finish;//Finish to pass after collecting all objects
    private int blocksCount;//Number of blocks to be destroyed
    private Boolean[] isRemoved; //array of blocks to checking if block was already removed
	// Use this for initialization
	void Start () {
        countBlocks();//counting blocks
        // The array has at least 100 slots. For example, 40 blocks still gives 100 slots. A block
        // number at or past the length throws.
        isRemoved = new Boolean[Math.Max(100, blocksCount)]; //default 100 blocks
        for (int i = 0; i < isRemoved.Length; i++) //fill blocks state array
            isRemoved[i] = false;
	}

    void countBlocks() //counting blocks
    {
        // Counting stops at the first missing number. If block0-block4 exist but block3 is
        // missing, the count is 3.
        for (int i = 0; GameObject.Find("block" + i) != null; i++)
            blocksCount++;
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter (Collider other)
    {
        if (!other.name.StartsWith("block")) //checking if colidee is block or static env
            return;

        // The flag keeps a block that is touched again from being counted twice. The name suffix
        // after "block" must parse as an int.
        if (!isRemoved[int.Parse(other.name.Substring(5))]) //checking if block not destroyed yet
        {
            isRemoved[int.Parse(other.name.Substring(5))] = true; //block is now destroyed
            blocksCount--; //so we need 1 block less
        }

        // Once the count reaches zero, every later block contact calls demolitionOver again.
        if(blocksCount<=0) //if all blocks are destroyed 
        {
            InRaceManager raceManager = finish.GetComponent<InRaceManager>();
            raceManager.demolitionOver(Time.timeSinceLevelLoad); //race is over
        }
    }
}
