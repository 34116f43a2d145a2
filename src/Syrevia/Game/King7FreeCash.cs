/*
 * Each Show method only activates its panel, and nothing in this class hides either panel again.
 */
using UnityEngine;

namespace Syrevia.Game
{
    /// <summary>
    /// The daily-login bonus and free-cash panels.
    /// </summary>
    public class King7FreeCash : MonoBehaviour
    {
        public GameObject panelLoginDaily;
        public GameObject panelFreeSiling;

        public void LoginDaily_Show()
        {
            panelLoginDaily.SetActive(true);
        }

        public void FreeSiling_Show()
        {
            panelFreeSiling.SetActive(true);
        }
    }
}
