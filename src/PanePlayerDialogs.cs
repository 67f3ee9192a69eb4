using System;
using UnityEngine;

/// <summary>
/// 選手ダイアログ
/// </summary>
public class PanePlayerDialogs : MonoBehaviour
{
    public static PanePlayerDialogs Instance
    {
        get { throw new NotImplementedException("issue #6"); }
    }

    public void ClearDialogView()
    {
        throw new NotImplementedException("issue #6");
    }

    public void SetCurrentSchool(School school)
    {
        throw new NotImplementedException("issue #6");
    }

    public void ShowDialog(Player player, bool flag, PanePlayerDialogMode mode, object option, bool flag2)
    {
        throw new NotImplementedException("issue #6");
    }
}
