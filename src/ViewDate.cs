using System;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// 日付表示
    /// </summary>
    public class ViewDate : MonoBehaviour
    {
        public void SetDate(int year, int month, int day)
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
