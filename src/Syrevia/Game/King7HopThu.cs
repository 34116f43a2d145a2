using UnityEngine.UI;

namespace Syrevia.Game
{
    /// <summary>
    /// The inbox dialog, tagged InboxDialog. Closing it raises updateEmailCount so the screen counts
    /// the unread mail again.
    /// </summary>
    public class King7HopThu : PopupDialog
    {
        public event System.Action updateEmailCount;
        public Text txtUnread;

        public void Show(int unread)
        {
            txtUnread.text = unread.ToString();
            Show();
        }

        public void Close()
        {
            dialogObject.SetActive(false);
            if (updateEmailCount != null)
            {
                updateEmailCount();
            }
        }
    }
}
