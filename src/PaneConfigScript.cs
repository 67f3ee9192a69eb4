using System;
using UnityEngine;

/// <summary>
/// 設定画面
/// </summary>
public class PaneConfigScript : MonoBehaviour
{
    public static PaneConfigScript Instance
    {
        get { throw new NotImplementedException("issue #5"); }
    }

    public void Show()
    {
        throw new NotImplementedException("issue #5");
    }
}
