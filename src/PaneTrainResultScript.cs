using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TrainingResult
{
    /// <summary>
    /// 練習結果画面
    /// </summary>
    public class PaneTrainResultScript : MonoBehaviour
    {
        public UnityAction CloseEventListener { get; set; }

        public void CheckAndAddLogs(List<Player> beforePlayers, TrainingResultLog log)
        {
            throw new NotImplementedException("issue #6");
        }

        public void SetResult(TrainingResultLog log, bool isDebug)
        {
            throw new NotImplementedException("issue #6");
        }
    }
}
