using System;
using UnityEngine;

/// <summary>
/// 監督画面
/// </summary>
public class PaneManagerScript : MonoBehaviour
{
    public enum MODE
    {
        Full
    }

    public MODE Mode { get; set; }

    public void ShowManagerInfo(Manager manager, int position, bool flag)
    {
        throw new NotImplementedException("issue #6");
    }

    public void ShowManagerEditor(Manager manager, int bonus)
    {
        throw new NotImplementedException("issue #6");
    }
}
