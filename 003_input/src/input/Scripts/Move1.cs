/*
 * Moves this object along its local X and Z axes from the input axes.
 */
using UnityEngine;

[System.Serializable]
public class Move1 : MonoBehaviour
{
    public float speed;
    public Move1()
    {
        speed = 5f;
    }
    
    public void Update()
    {
        // Multiplying by deltaTime makes speed units per second: at full axis, speed 5 gives 5
        // units a second.
        float translation = (Input.GetAxis("Horizontal") * Time.deltaTime) * speed;
        float translation2 = (Input.GetAxis("Vertical") * Time.deltaTime) * speed;
        transform.Translate(translation, 0, translation2);
    }
}
