using UnityEngine.UI;

namespace Syrevia.Game
{
    /// <summary>
    /// The top-up dialog, tagged NapTienDialog.
    /// </summary>
    public class King7NapTien : PopupDialog
    {
        public Text txtTitle;

        /// <summary>
        /// currency is KMK or KMS; the title shows it.
        /// </summary>
        public void Show(string currency)
        {
            txtTitle.text = currency;
            Show();
        }
    }
}
