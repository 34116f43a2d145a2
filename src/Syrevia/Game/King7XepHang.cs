namespace Syrevia.Game
{
    /// <summary>
    /// The leaderboard dialog, tagged XepHangDialog.
    /// </summary>
    public class King7XepHang : PopupDialog
    {
    }
}
