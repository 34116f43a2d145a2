/// <summary>
/// The feedback dialog, tagged GopYDialog.
/// </summary>
public class GopYDialog : PopupDialog
{
}
