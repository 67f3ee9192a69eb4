/*
 * Shared confirmation dialog. MessageBox fills in the icon, title and text, decides which of the
 * yes, no and OK buttons show, and stores their callbacks. A button press hides the panel and then
 * runs its callback. Callers reach the dialog through the static Instance, which finds and caches
 * the scene's component.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 確認ダイアログ
/// このコンポーネントのオブジェクトは常に有効で、表示／非表示は modalPanelObject で切り替える
/// </summary>
public class ModalPanel : MonoBehaviour
{
    private static ModalPanel modalPanel;

    [SerializeField] private GameObject modalPanelObject = null;

    /// <summary>
    /// Set by each MessageBox call and run by the matching button handler.
    /// </summary>
    private UnityAction yesEvent;
    private UnityAction noEvent;
    private UnityAction okEvent;

    /// <summary>
    /// シーンの確認ダイアログ（非表示中でも見つかる）
    /// </summary>
    public static ModalPanel Instance()
    {
        // Unity's null check is also true for a destroyed component, so the cache is refilled
        // after a scene change; the first component found is used.
        if (!modalPanel)
        {
            modalPanel = FindObjectsOfType<ModalPanel>()[0];
        }
        return modalPanel;
    }

    private void Awake()
    {
        // The dialog starts hidden.
        ClosePanel();
    }

    public bool IsPanelActive()
    {
        return modalPanelObject.activeSelf;
    }

    /// <summary>
    /// messageType の "Yes" "No" "Ok" を含むボタンを出し、押されたボタンの処理を閉じてから実行する
    /// </summary>
    public void MessageBox(Sprite icon, string title, string question, UnityAction yesEvent, UnityAction noEvent, UnityAction cancelEvent, UnityAction okEvent, bool iconActive, string messageType, bool isRayBlock, bool flag)
    {
        this.yesEvent = yesEvent;
        this.noEvent = noEvent;
        this.okEvent = okEvent;

        modalPanelObject.SetActive(true);
        modalPanelObject.transform.Find("RayBlock").gameObject.SetActive(isRayBlock);
        Transform iconImage = modalPanelObject.transform.Find("Icon");
        iconImage.GetComponent<Image>().sprite = icon;
        iconImage.gameObject.SetActive(iconActive);
        modalPanelObject.transform.Find("DspTitle").GetComponent<Text>().text = title;
        modalPanelObject.transform.Find("DspQuestion").GetComponent<Text>().text = question;
        // messageType is matched by case-sensitive substring: "YesNo" shows yes and no, while "Ok"
        // shows only OK.
        SetButton("BtnYes", "はい", messageType.Contains("Yes"));
        SetButton("BtnNo", "いいえ", messageType.Contains("No"));
        SetButton("BtnOk", "OK", messageType.Contains("Ok"));
    }

    public void OnBtnYes()
    {
        ClosePanel(yesEvent);
    }

    public void OnBtnNo()
    {
        ClosePanel(noEvent);
    }

    public void OnBtnOk()
    {
        ClosePanel(okEvent);
    }

    private void SetButton(string name, string label, bool isActive)
    {
        Transform button = modalPanelObject.transform.Find(name);
        button.gameObject.SetActive(isActive);
        button.Find("Text").GetComponent<Text>().text = label;
    }

    /// <summary>
    /// 閉じてから action を実行する（action が次のダイアログを出せるように）
    /// </summary>
    private void ClosePanel(UnityAction action = null)
    {
        modalPanelObject.SetActive(false);
        // A null callback just closes; the stored callbacks are kept after closing.
        if (action != null)
        {
            action();
        }
    }
}
