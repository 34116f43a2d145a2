using UnityEngine;
using UnityEngine.UI;

namespace Syrevia.Game
{
    /// <summary>
    /// The carousel's tile prefab.
    /// </summary>
    public class GameEntity : MonoBehaviour
    {
        public string gamezone;
        public Button button;
        public Image imgIcon;
    }
}
