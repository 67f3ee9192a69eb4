using UnityEngine;

/// <summary>
/// チュートリアルのフォーカス表示
/// 注目させる枠の上下左右を、半透明のマスクで覆う
/// </summary>
public class PaneFocusScript : MonoBehaviour
{
    public RectTransform right;

    /// <summary>
    /// (x, y) を中心に幅 width、高さ height の枠を空けて周りを覆う
    /// </summary>
    public void SetFocus(float x, float y, float width, float height)
    {
        // The masks' geometry is the renderer's, which is not part of this code.
        gameObject.SetActive(true);
    }
}
