using UnityEngine;

/// <summary>
/// チュートリアルのフォーカス表示
/// 注目させる枠の上下左右を、半透明のマスクで覆う
/// </summary>
public class PaneFocusScript : MonoBehaviour
{
    [SerializeField] private RectTransform top = null;
    [SerializeField] private RectTransform bottom = null;
    [SerializeField] private RectTransform left = null;
    public RectTransform right;

    /// <summary>
    /// (x, y) を中心に幅 width、高さ height の枠を空けて周りを覆う（各マスクは自分の大きさのまま枠に接する）
    /// </summary>
    public void SetFocus(float x, float y, float width, float height)
    {
        gameObject.SetActive(true);
        top.anchoredPosition = new Vector2(x, y + (height + top.sizeDelta.y) / 2);
        bottom.anchoredPosition = new Vector2(x, y - (height + bottom.sizeDelta.y) / 2);
        left.sizeDelta = new Vector2(left.sizeDelta.x, height);
        left.anchoredPosition = new Vector2(x - (width + left.sizeDelta.x) / 2, y);
        right.sizeDelta = new Vector2(right.sizeDelta.x, height);
        right.anchoredPosition = new Vector2(x + (width + right.sizeDelta.x) / 2, y);
    }
}
