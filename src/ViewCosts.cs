/*
 * Shows the week's cost against its limit as "コスト total / max" in the child Text named "Text", and
 * turns it red only when total exceeds max (an equal total stays white). Each setter stores its
 * value and redraws at once, so the two can be set in any order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Training
{
    /// <summary>
    /// コスト表示（週間コスト / 上限。超えたら赤）
    /// </summary>
    public class ViewCosts : MonoBehaviour
    {
        private static readonly Color COLOR_OVER = new Color(1f, 0.2f, 0.2f);

        private int maxCost;
        private int totalCost;

        public void SetMaxCost(int maxCost)
        {
            this.maxCost = maxCost;
            Refresh();
        }

        public void SetTotalCost(int totalCost)
        {
            this.totalCost = totalCost;
            Refresh();
        }

        private void Refresh()
        {
            Text text = transform.Find("Text").GetComponent<Text>();
            text.text = "コスト " + totalCost + " / " + maxCost;
            text.color = totalCost > maxCost ? COLOR_OVER : Color.white;
        }
    }
}
