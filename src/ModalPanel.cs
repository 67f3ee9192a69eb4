using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 確認ダイアログ
/// </summary>
public class ModalPanel : MonoBehaviour
{
    public static ModalPanel Instance()
    {
        throw new NotImplementedException("issue #6");
    }

    public bool IsPanelActive()
    {
        throw new NotImplementedException("issue #6");
    }

    public void MessageBox(object icon, string title, string question, UnityAction yesEvent, UnityAction noEvent, UnityAction cancelEvent, UnityAction okEvent, bool iconActive, string messageType, bool flag1, bool flag2)
    {
        throw new NotImplementedException("issue #6");
    }
}
