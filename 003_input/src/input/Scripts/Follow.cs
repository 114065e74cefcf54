/*
 * Turns this object toward its target every frame and records the target's position in exposed.
 */
using UnityEngine;

[System.Serializable]
public class Follow : MonoBehaviour
{
    public Transform target;
    public Vector3 exposed;
    public Follow()
    {
    }
    
    public void Update()
    {
        transform.LookAt(target);
        this.exposed = target.position;
    }
}
