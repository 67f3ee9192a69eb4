using System;
using UnityEngine;

/// <summary>
/// 学校画面
/// </summary>
public class PaneSchoolScript : MonoBehaviour
{
    public void SetActiveCloseButton(bool isActive)
    {
        throw new NotImplementedException("issue #7");
    }
}
