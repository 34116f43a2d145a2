/*
 * Show is static and finds the manager by scene search, so it needs one in the active scene.
 */
using UnityEngine;

namespace Syrevia.Game
{
    /// <summary>
    /// The scene's mini-game launcher.
    /// </summary>
    public class MiniGameManager : MonoBehaviour
    {
        public GameObject launcher;

        public static void Show()
        {
            MiniGameManager manager = FindObjectOfType(typeof(MiniGameManager)) as MiniGameManager;
            manager.launcher.SetActive(true);
        }
    }
}
