/*
 * Wraps the training scene's range dropdown. Each call looks the dropdown up again under
 * TrainingSceneScript.Instance, and the choices are filled in if the scene left them empty. The
 * buttons read or shift the chosen index and then hand it to the scene script.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Training
{
    /// <summary>
    /// 時間を進めるボタンと進める幅（Panel/DropNextRange：0 一日、1 一週間、2 次の予定まで）
    /// </summary>
    public class AdvanceDates : MonoBehaviour
    {
        /// <summary>
        /// The order of these entries gives the range values 0, 1 and 2 that BtnNextClick receives.
        /// </summary>
        private static readonly List<string> RANGE_NAMES = new List<string> { "1日", "1週間", "次の予定まで" };

        /// <summary>
        /// 選択肢はシーンファイルが持つもの：無ければここで入れる
        /// </summary>
        private Dropdown GetDropNextRange()
        {
            Dropdown dropdown = TrainingSceneScript.Instance.transform.Find("Panel/DropNextRange").GetComponent<Dropdown>();
            if (dropdown.options.Count == 0)
            {
                dropdown.AddOptions(RANGE_NAMES);
            }
            return dropdown;
        }

        private void Start()
        {
            // Runs at start so the choices exist before any click reads the value.
            GetDropNextRange();
        }

        public int GetRange()
        {
            return GetDropNextRange().value;
        }

        /// <summary>
        /// 幅を変え、シーンの onValueChanged と同じく覚えさせる
        /// </summary>
        public void SetRange(int range)
        {
            GetDropNextRange().value = range;
            // The scene is told only after the value is set, so it sees the new index.
            TrainingSceneScript.Instance.OnDropNextRangeChanged();
        }

        public void OnAdvanceDateButtonClick()
        {
            TrainingSceneScript.Instance.BtnNextClick(GetRange());
        }

        public void OnUpButtonClick()
        {
            SetRange(GetRange() + 1);
        }

        public void OnDownButtonClick()
        {
            SetRange(GetRange() - 1);
        }
    }
}
