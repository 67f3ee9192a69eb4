using System;
using UnityEngine;

/// <summary>
/// チュートリアルのフォーカス表示
/// </summary>
public class PaneFocusScript : MonoBehaviour
{
    public RectTransform right;

    public void SetFocus(float x, float y, float width, float height)
    {
        throw new NotImplementedException("issue #6");
    }
}
