using System;
using UnityEngine;

/// <summary>
/// 選手を置く場所
/// </summary>
public class DropFieldScript : MonoBehaviour
{
    public void Arrange(bool flag)
    {
        throw new NotImplementedException("issue #7");
    }
}
