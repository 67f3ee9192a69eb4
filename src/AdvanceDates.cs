using System;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// 時間を進めるボタンと進める幅
    /// </summary>
    public class AdvanceDates : MonoBehaviour
    {
        public int GetRange()
        {
            throw new NotImplementedException("issue #7");
        }

        public void SetRange(int range)
        {
            throw new NotImplementedException("issue #7");
        }

        public void OnAdvanceDateButtonClick()
        {
            throw new NotImplementedException("issue #7");
        }

        public void OnUpButtonClick()
        {
            throw new NotImplementedException("issue #7");
        }

        public void OnDownButtonClick()
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
