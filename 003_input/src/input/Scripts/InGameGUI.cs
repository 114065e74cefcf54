/*
 * Finds the object named menu on wake so that raceOver can later enable its ArcadeMenu component.
 */
using UnityEngine;

[System.Serializable]
public class InGameGUI : MonoBehaviour
{
    private int money;
    public GameObject menu;
    public InGameGUI()
    {
    }
    
    public void Awake()
    {
        menu = GameObject.Find("menu");
    }
    
    public void OnGUI()
    {
    }
    
    public void raceOver()
    {
        (menu.GetComponent("ArcadeMenu") as ArcadeMenu).enabled = true;
    }
}
