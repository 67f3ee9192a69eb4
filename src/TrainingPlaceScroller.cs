using UnityEngine;

namespace Training
{
    /// <summary>
    /// 練習場所のスクロール：表示する場所（1～3は設備のある時だけ）を左から並べ、先頭に戻す
    /// </summary>
    public class TrainingPlaceScroller : MonoBehaviour
    {
        public const float PLACE_WIDTH = 300f;

        public void Init()
        {
            int count = 0;
            foreach (RectTransform pane in TrainingSceneScript.Instance.PaneTrainPlaceRTfs)
            {
                if (pane.gameObject.activeSelf)
                    pane.anchoredPosition = new Vector2(PLACE_WIDTH * count++, 0);
            }
            ((RectTransform)transform).anchoredPosition = Vector2.zero;
        }
    }
}
