using System;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// 予定の表示
    /// </summary>
    public class NowEventText : MonoBehaviour
    {
        public void SetText(string text)
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
