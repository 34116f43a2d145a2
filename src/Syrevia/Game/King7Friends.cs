namespace Syrevia.Game
{
    /// <summary>
    /// The friends dialog, tagged FriendsDialog.
    /// </summary>
    public class King7Friends : PopupDialog
    {
    }
}
