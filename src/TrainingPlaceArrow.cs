using System.Linq;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// 練習場所の矢印：表示する場所が一画面に収まらない時だけ出す
    /// </summary>
    public class TrainingPlaceArrow : MonoBehaviour
    {
        private const int PLACES_IN_VIEW = 4;

        public void Init()
        {
            int count = TrainingSceneScript.Instance.PaneTrainPlaceRTfs.Count(pane => pane.gameObject.activeSelf);
            gameObject.SetActive(count > PLACES_IN_VIEW);
        }
    }
}
