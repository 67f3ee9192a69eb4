using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// イベントメッセージ画面
/// </summary>
public class PaneEventMessageScript : MonoBehaviour
{
    public enum FaceType
    {
        Bad,
        Grad
    }

    public enum ImageType
    {
        Manager,
        Support
    }

    public int MessageIndex { get; set; }
    public Person[] Messengers { get; set; }
    public string[] MessangerName { get; set; }
    public string[] Messages { get; set; }
    public string[] OptionExplains { get; set; }
    public ImageType[] ImageTypes { get; set; }
    public UnityAction MessageBackEvent { get; set; }
    public UnityAction MessageEndEvent { get; set; }

    public void ShowMessage(bool flag = false)
    {
        throw new NotImplementedException("issue #6");
    }

    public void ShowMessageQuestion(string title, string message, string messageType, UnityAction yesEvent, UnityAction noEvent)
    {
        throw new NotImplementedException("issue #6");
    }

    public void ShowSelectMessage(string[] options)
    {
        throw new NotImplementedException("issue #6");
    }

    public int GetSelectedOption()
    {
        throw new NotImplementedException("issue #6");
    }

    public void SetFaceType(FaceType faceType, int index)
    {
        throw new NotImplementedException("issue #6");
    }

    public void SetRayBlock(bool isBlock)
    {
        throw new NotImplementedException("issue #6");
    }

    public void SetSupportManager(SupportManager supportManager, bool flag)
    {
        throw new NotImplementedException("issue #6");
    }
}
