/*
 * Drives a per-place training dropdown. Its options line up with TrainingList, and index 0 means
 * the place is not used. SetSelectedTraining chooses an entry from code and updates the place's
 * training data. OnBtnInfo shows details for the current entry together with the sibling leader
 * choice. Update moves tutorial phase 1 forward only when the player changes the value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Training
{
    /// <summary>
    /// 練習の選択（場所ごとのドロップダウン。TrainingList は選択肢と同じ並び）
    /// </summary>
    public class SelectTrainingScript : MonoBehaviour
    {
        private int shownValue;  // 画面が選んだ値（プレイヤーの選択と区別する）

        public List<TrainingStrategy> TrainingList { get; set; } = new List<TrainingStrategy>();

        /// <summary>
        /// その練習（同じ TrainingPlan）の項目を選ぶ。無ければ0（使用せず）
        /// </summary>
        public void SetSelectedTraining(TrainingStrategy training)
        {
            // Entries are matched by TrainingPlanEnum, so a different instance of the same plan
            // still matches. If nothing matches, -1 is clamped to 0.
            int index = training == null ? 0 : TrainingList.FindIndex(t => t != null && t.TrainingPlanEnum == training.TrainingPlanEnum);
            // Recording shownValue here stops Update from treating this change as the player's
            // choice.
            shownValue = GetComponent<Dropdown>().value = Mathf.Max(index, 0);

            // 選択の変更はシーンの onValueChanged と同じく、その場所の練習データへ
            int placeId = DropFieldScript.GetPlaceId(transform);
            // Only a dropdown under a place with a positive id writes back to that place's
            // training data.
            if (placeId > 0)
            {
                TrainingSceneScript.Instance.SetTrainingData(placeId);
            }
        }

        /// <summary>
        /// 隣の（i）ボタン：選んでいる練習とその場所のリーダーの情報を開く
        /// </summary>
        public void OnBtnInfo()
        {
            // The dropdown value indexes TrainingList directly, so the list must have an entry for
            // each option. The leader comes from a sibling object named "SelectLeader".
            TrainingStrategy training = TrainingList[GetComponent<Dropdown>().value];
            if (training != null)
            {
                PaneTrainingInfoScript.Instance.ShowTrainingInfo(training, transform.parent.Find("SelectLeader").GetComponent<SelectLeaderScript>().GetSelectedLeader());
            }
        }

        /// <summary>
        /// プレイヤーが練習を選んだら（チュートリアル：練習内容を変えたら選手を動かす説明へ）
        /// </summary>
        private void Update()
        {
            int value = GetComponent<Dropdown>().value;
            if (value == shownValue)
            {
                return;
            }
            shownValue = value;
            // A choice of 0 ("not used") does not move the tutorial forward.
            if (value > 0 && GameData.IsTutorialWaiting && GameData.TutorialPhase == 1)
            {
                GameData.TutorialPhase++;
                GameData.IsTutorialWaiting = false;
            }
        }
    }
}
