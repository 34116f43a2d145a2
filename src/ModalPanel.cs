using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public enum ModelStyle
{
    DEFAULT
}

/// <summary>
/// The scene's message box: a title, a message, an OK button and, only with a cancel text, a cancel
/// button. Either button closes the panel, then runs its action.
/// </summary>
public class ModalPanel : MonoBehaviour
{
    public Text txtTitle;
    public Text txtMessage;
    public Button btnOk;
    public Button btnCancel;
    public GameObject modalPanelObject;
    public bool isCanvasOverlay;
    public float Opacity;
    public ModelStyle Style;
    private static ModalPanel modalPanel;

    public static ModalPanel Instance()
    {
        if (!modalPanel)
        {
            modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;
        }
        return modalPanel;
    }

    public void Show(string message)
    {
        Show(message, string.Empty, false, "Đóng");
    }

    public void Show(string message, string buttonText, UnityAction action)
    {
        Show(message, string.Empty, false, buttonText, action);
    }

    public void Show(string message, string title, bool flag, string okText, UnityAction okAction = null)
    {
        Show(message, title, flag, okText, null, okAction);
    }

    /// <summary>
    /// Every caller passes false for flag; it changes nothing here.
    /// </summary>
    public void Show(string message, string title, bool flag, string okText, string cancelText, UnityAction okAction, UnityAction cancelAction = null)
    {
        txtTitle.text = title;
        txtMessage.text = message;
        SetButton(btnOk, okText, okAction);
        SetButton(btnCancel, cancelText, cancelAction);
        btnCancel.gameObject.SetActive(!string.IsNullOrEmpty(cancelText));
        modalPanelObject.SetActive(true);
    }

    void SetButton(Button button, string text, UnityAction action)
    {
        button.GetComponentInChildren<Text>().text = text;
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            ClosePanel();
            if (action != null)
            {
                action();
            }
        });
    }

    public void ClosePanel()
    {
        modalPanelObject.SetActive(false);
    }
}
