using System;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// 練習場所の矢印
    /// </summary>
    public class TrainingPlaceArrow : MonoBehaviour
    {
        public void Init()
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
