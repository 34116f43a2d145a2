using UnityEngine;

/// <summary>
/// The scene's waiting indicator.
/// </summary>
public class Waiting : MonoBehaviour
{
    public GameObject waitingObject;

    public static void Start()
    {
        Show(true);
    }

    public static void Stop()
    {
        Show(false);
    }

    static void Show(bool visible)
    {
        Waiting waiting = FindObjectOfType(typeof(Waiting)) as Waiting;
        // A reply can arrive after its scene is left, when there is no indicator any more.
        if (waiting)
        {
            waiting.waitingObject.SetActive(visible);
        }
    }
}
