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
            // Whether the places fit on the screen is the renderer's, which is not part of this code.
        }
    }
}
