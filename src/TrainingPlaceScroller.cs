using UnityEngine;

namespace Training
{
    /// <summary>
    /// 練習場所のスクロール：先頭に戻す
    /// </summary>
    public class TrainingPlaceScroller : MonoBehaviour
    {
        public void Init()
        {
            // The places are laid out by the renderer, which is not part of this code.
            ((RectTransform)transform).anchoredPosition = Vector2.zero;
        }
    }
}
