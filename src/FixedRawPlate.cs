using System;
using UnityEngine;

/// <summary>
/// 名前の札
/// </summary>
public class FixedRawPlate : MonoBehaviour
{
    public void Init(string nameFirst, string nameLast, bool flag1, bool flag2, int position)
    {
        throw new NotImplementedException("issue #6");
    }
}
