namespace Syrevia.Game
{
    /// <summary>
    /// The rules dialog, tagged LuatChoiDialog.
    /// </summary>
    public class King7LuatChoi : PopupDialog
    {
    }
}
