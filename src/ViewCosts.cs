using System;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// コスト表示
    /// </summary>
    public class ViewCosts : MonoBehaviour
    {
        public void SetMaxCost(int maxCost)
        {
            throw new NotImplementedException("issue #7");
        }

        public void SetTotalCost(int totalCost)
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
