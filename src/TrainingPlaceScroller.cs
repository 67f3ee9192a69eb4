using System;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// 練習場所のスクロール
    /// </summary>
    public class TrainingPlaceScroller : MonoBehaviour
    {
        public void Init()
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
