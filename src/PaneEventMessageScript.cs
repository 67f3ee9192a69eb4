/*
 * Message pane that steps through Messages one at a time, showing each speaker's name and, for the
 * manager or support manager, a face sprite chosen per message. Callers set Messages,
 * MessageIndex, the speakers and the end or back events, then open it with ShowMessage,
 * ShowMessageQuestion or ShowSelectMessage. The last two put yes/no buttons or option buttons on
 * the last message in place of the Next button. Every exit goes through Close, which hides the
 * pane and clears per-dialog state before running the chosen callback, so that callback can open
 * the next message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// イベントメッセージ画面
/// Messages[MessageIndex] を話し手と共に表示し、「次へ」で進める。最後のメッセージの後は閉じて
/// MessageEndEvent を実行する。質問（はい／いいえ）や選択肢で終わる場合は、最後のメッセージに
/// それを並べ、選ばれた方を実行する。
/// </summary>
public class PaneEventMessageScript : MonoBehaviour
{
    /// <summary>
    /// Suffix of the face sprite name, lowercased in SetFace, so Bad becomes "bad".
    /// </summary>
    public enum FaceType
    {
        Normal,
        Bad,
        Grad
    }

    public enum ImageType
    {
        Manager,
        Support
    }

    private Person[] messengers;
    private string[] messangerName;
    private SupportManager supportManager;
    /// <summary>
    /// Face per message index; an index that is not set shows Normal. Cleared on Close and on
    /// SetSupportManager with isReset.
    /// </summary>
    private readonly Dictionary<int, FaceType> faceTypes = new Dictionary<int, FaceType>();

    // 最後のメッセージに並べる質問（タイトル、本文、ボタン種別）と選択肢
    private string[] question;
    private UnityAction yesEvent;
    private UnityAction noEvent;
    private string[] options;
    /// <summary>
    /// Index of the last option button pressed. It is not reset, so read it in MessageEndEvent.
    /// </summary>
    private int selectedOption;

    public int MessageIndex { get; set; }
    public string[] Messages { get; set; }
    public string[] OptionExplains { get; set; }
    public ImageType[] ImageTypes { get; set; }
    public UnityAction MessageBackEvent { get; set; }
    public UnityAction MessageEndEvent { get; set; }

    /// <summary>
    /// 話し手（人物）。MessangerName とは後に設定した方を使う
    /// </summary>
    public Person[] Messengers
    {
        get { return messengers; }
        // Setting one speaker source clears the other, so Refresh never sees both.
        set { messengers = value; messangerName = null; }
    }

    /// <summary>
    /// 話し手（名前のみ）。Messengers とは後に設定した方を使う
    /// </summary>
    public string[] MessangerName
    {
        get { return messangerName; }
        set { messangerName = value; messengers = null; }
    }

    public void ShowMessage(bool isRayBlock = false)
    {
        // Clears any question or options left from an earlier call, so the last message ends with
        // Next.
        question = null;
        options = null;
        Show(isRayBlock);
    }

    /// <summary>
    /// メッセージの最後に質問を出し、はい／いいえで yesEvent / noEvent を実行する（MessageEndEvent は実行しない）
    /// </summary>
    public void ShowMessageQuestion(string title, string message, string messageType, UnityAction yesEvent, UnityAction noEvent)
    {
        options = null;
        question = new string[] { title, message, messageType };
        this.yesEvent = yesEvent;
        this.noEvent = noEvent;
        // Questions and option lists always open with the ray block on.
        Show(true);
    }

    /// <summary>
    /// メッセージの最後に選択肢（OptionExplains を添えて）を出し、選ばれたら MessageEndEvent を実行する
    /// </summary>
    public void ShowSelectMessage(string[] options)
    {
        question = null;
        this.options = options;
        Show(true);
    }

    public int GetSelectedOption()
    {
        return selectedOption;
    }

    /// <summary>
    /// index 番目のメッセージの表情
    /// </summary>
    public void SetFaceType(FaceType faceType, int index)
    {
        faceTypes[index] = faceType;
    }

    public void SetRayBlock(bool isBlock)
    {
        transform.Find("RayBlock").gameObject.SetActive(isBlock);
    }

    /// <summary>
    /// サポートマネージャーをセットする。isReset なら表情を元に戻す
    /// </summary>
    public void SetSupportManager(SupportManager supportManager, bool isReset)
    {
        this.supportManager = supportManager;
        if (isReset)
        {
            faceTypes.Clear();
        }
    }

    public void OnBtnNext()
    {
        // Before the last message, Next only advances; on the last one it closes and runs
        // MessageEndEvent.
        if (MessageIndex < Messages.Length - 1)
        {
            MessageIndex++;
            Refresh();
            return;
        }
        Close(MessageEndEvent);
    }

    /// <summary>
    /// 閉じて MessageBackEvent を実行する
    /// </summary>
    public void OnBtnBack()
    {
        Close(MessageBackEvent);
    }

    public void OnBtnYes()
    {
        Close(yesEvent);
    }

    public void OnBtnNo()
    {
        Close(noEvent);
    }

    public void OnBtnOption(int index)
    {
        selectedOption = index;
        // The index is stored before closing so MessageEndEvent can read it through
        // GetSelectedOption.
        Close(MessageEndEvent);
    }

    private void Show(bool isRayBlock)
    {
        SetRayBlock(isRayBlock);
        gameObject.SetActive(true);
        Refresh();
    }

    /// <summary>
    /// 閉じてから action を実行する（action が次のメッセージを出せるように）
    /// </summary>
    private void Close(UnityAction action)
    {
        gameObject.SetActive(false);
        faceTypes.Clear();
        // Messages, MessageIndex, the speakers and the back and end events are left as they are,
        // so MessageIndex must be set again before the next show.
        ImageTypes = null;
        OptionExplains = null;
        question = null;
        options = null;
        if (action != null)
        {
            action();
        }
    }

    private void Refresh()
    {
        int i = MessageIndex;
        bool isLast = i >= Messages.Length - 1;
        Person messenger = messengers != null ? messengers[i] : null;
        // A name array wins; otherwise the Person's full name is used, or null when no speakers
        // are set.
        transform.Find("DspName").GetComponent<Text>().text = messangerName != null ? messangerName[i] : messenger?.NameFull;
        transform.Find("DspMessage").GetComponent<Text>().text = Messages[i];
        SetFace(messenger, i);

        SetButton(transform.Find("BtnBack"), "戻る", MessageBackEvent != null);
        // Next stays on a plain dialog's last message, where it closes the pane; it is hidden
        // there only when a question or options replace it.
        SetButton(transform.Find("BtnNext"), "次へ", !isLast || (question == null && options == null));

        Transform questionPane = transform.Find("Question");
        // The question and options panes show only on the last message, though their contents are
        // filled in on every page.
        questionPane.gameObject.SetActive(isLast && question != null);
        if (question != null)
        {
            questionPane.Find("DspTitle").GetComponent<Text>().text = question[0];
            questionPane.Find("DspText").GetComponent<Text>().text = question[1];
            SetButton(questionPane.Find("BtnYes"), "はい", question[2].Contains("Yes"));
            SetButton(questionPane.Find("BtnNo"), "いいえ", question[2].Contains("No"));
        }

        Transform optionPane = transform.Find("Options");
        optionPane.gameObject.SetActive(isLast && options != null);
        for (int k = 0; k < optionPane.childCount; k++)
        {
            // All option buttons are hidden first so that buttons left over from a longer list do
            // not stay visible; then BtnOption0 onward are shown, one per option.
            optionPane.GetChild(k).gameObject.SetActive(false);
        }
        for (int k = 0; options != null && k < options.Length; k++)
        {
            Transform option = optionPane.Find("BtnOption" + k);
            SetButton(option, options[k], true);
            bool hasExplain = OptionExplains != null && k < OptionExplains.Length;
            // An option with no explanation at its index shows a blank.
            option.Find("DspExplain").GetComponent<Text>().text = hasExplain ? OptionExplains[k] : "";
        }
    }

    /// <summary>
    /// 話し手の画像（監督／サポートマネージャーは表情付き）
    /// </summary>
    private void SetFace(Person messenger, int index)
    {
        Image face = transform.Find("DspFace").GetComponent<Image>();
        bool isImageType = ImageTypes != null && index < ImageTypes.Length;
        // Without an ImageTypes entry, a speaker counts as the support manager if it is a
        // SupportManager or its name string equals the set support manager's full name.
        bool isSupport = isImageType ? ImageTypes[index] == ImageType.Support
            : messenger is SupportManager || (messangerName != null && supportManager != null && messangerName[index] == supportManager.NameFull);
        bool isManager = isImageType ? ImageTypes[index] == ImageType.Manager : messenger is Manager;
        FaceType faceType = faceTypes.ContainsKey(index) ? faceTypes[index] : FaceType.Normal;
        // Other speakers get no face, and a support face also needs SetSupportManager to have been
        // called.
        face.enabled = (isSupport && supportManager != null) || isManager;
        if (isSupport && supportManager != null)
        {
            // The path is Images/<Image>_<face>, so a Bad face loads "<Image>_bad"; the manager
            // uses manager_<face> instead.
            face.sprite = Resources.Load("Images/" + supportManager.Image + "_" + faceType.ToString().ToLower(), typeof(Sprite)) as Sprite;
        }
        else if (isManager)
        {
            face.sprite = Resources.Load("Images/manager_" + faceType.ToString().ToLower(), typeof(Sprite)) as Sprite;
        }
    }

    private void SetButton(Transform button, string label, bool isActive)
    {
        button.gameObject.SetActive(isActive);
        button.Find("Text").GetComponent<Text>().text = label;
    }
}
