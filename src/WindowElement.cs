using System;
using UnityEngine;

namespace WindowSort
{
    /// <summary>
    /// ウィンドウの重なり順
    /// </summary>
    public class WindowElement : MonoBehaviour
    {
        public void SetFront()
        {
            throw new NotImplementedException("issue #6");
        }
    }
}
