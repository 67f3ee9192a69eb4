using System;
using UnityEngine;

/// <summary>
/// 学校リストの行
/// </summary>
public class RawSchoolScript : MonoBehaviour
{
    public enum TouchMode
    {
        SelectList,
        SelectRival
    }

    public TouchMode Mode { get; set; }
    public School School { get; set; }

    public void ResizeText()
    {
        throw new NotImplementedException("issue #7");
    }

    public void DeselectAll(object sender)
    {
        throw new NotImplementedException("issue #7");
    }
}
