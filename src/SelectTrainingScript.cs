using System;
using System.Collections.Generic;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// 練習の選択
    /// </summary>
    public class SelectTrainingScript : MonoBehaviour
    {
        public List<TrainingStrategy> TrainingList { get; set; } = new List<TrainingStrategy>();

        public void SetSelectedTraining(TrainingStrategy training)
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
