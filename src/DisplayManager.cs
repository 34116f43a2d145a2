/*
 * Instance searches the scene once and reuses the result until that object is destroyed.
 */
using UnityEngine;

public class DisplayManager : MonoBehaviour
{
    private static DisplayManager displayManager;

    public static DisplayManager Instance()
    {
        if (!displayManager)
        {
            displayManager = FindObjectOfType(typeof(DisplayManager)) as DisplayManager;
        }
        return displayManager;
    }
}
