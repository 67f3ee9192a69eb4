using UnityEngine;

namespace WindowSort
{
    /// <summary>
    /// ウィンドウの重なり順
    /// </summary>
    public class WindowElement : MonoBehaviour
    {
        /// <summary>
        /// 兄弟の最後（一番手前）に移す
        /// </summary>
        public void SetFront()
        {
            transform.SetAsLastSibling();
        }
    }
}
