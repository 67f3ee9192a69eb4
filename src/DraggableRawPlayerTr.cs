using System;
using UnityEngine;

namespace Training
{
    /// <summary>
    /// ドラッグできる選手の行
    /// </summary>
    public class DraggableRawPlayerTr : MonoBehaviour
    {
        public Player Player { get; set; }

        public void SetDisplayName(string name)
        {
            throw new NotImplementedException("issue #7");
        }

        public void SetColorDisplayName(bool isInjury, bool isSabotage)
        {
            throw new NotImplementedException("issue #7");
        }

        public void SetPositionColor(int position)
        {
            throw new NotImplementedException("issue #7");
        }

        public void SetVitality(int energy, int toughness)
        {
            throw new NotImplementedException("issue #7");
        }

        public void SetLeadersMatch(Person leader)
        {
            throw new NotImplementedException("issue #7");
        }

        public void SetSelected(bool isSelected, bool flag)
        {
            throw new NotImplementedException("issue #7");
        }

        public void ResetMotivation()
        {
            throw new NotImplementedException("issue #7");
        }
    }
}
