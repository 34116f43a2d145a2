using UnityEngine;

/// <summary>
/// A pop-up that a button opens: Show opens dialogObject and grows its panel, as SettingDialog.Show
/// does. What the dialogs hold inside is not in this code.
/// </summary>
public class PopupDialog : MonoBehaviour
{
    public GameObject dialogObject;
    public bool isCanvasOverlay;

    public void Show()
    {
        dialogObject.SetActive(true);
        dialogObject.transform.GetChild(0).localScale = Vector3.zero;
        transform.SetAsLastSibling();
        StartCoroutine(Syrevia.Commons.MoveObjectToPos(dialogObject.transform.GetChild(0).gameObject, dialogObject.transform.GetChild(0).position, Vector3.one, 0.3f, true, false, 0));
    }
}
