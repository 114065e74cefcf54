/*
 * Sets the player's saved hood, engine, brakes, suspension and weight choices back to 0 in
 * PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class GarrageManager : MonoBehaviour
{
    public void resetParts()
    {
        PlayerPrefs.SetInt("PlayerSetHood", 0);
        PlayerPrefs.SetInt("PlayerSetEngine", 0);
        PlayerPrefs.SetInt("PlayerSetBrakes", 0);
        PlayerPrefs.SetInt("PlayerSetSuspension", 0);
        PlayerPrefs.SetInt("PlayerSetWeight", 0);
    }
}
