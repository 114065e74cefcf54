/*
 * While Jump is held, retargets this object's Follow component to the object named Cube1.
 */
using UnityEngine;

[System.Serializable]
public class Switch : MonoBehaviour
{
    public Transform switchToTarget;
    public Switch()
    {
    }
    
    public void Update()
    {
        if(Input.GetButton("Jump"))
        {
            Transform cube = GameObject.Find("Cube1").transform;
            (GetComponent(typeof(Follow)) as Follow).target = cube;
        }
    }
}
