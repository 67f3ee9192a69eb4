using UnityEngine;
using UnityEngine.UI;

namespace Training
{
    /// <summary>
    /// 日付表示
    /// </summary>
    public class ViewDate : MonoBehaviour
    {
        public void SetDate(int year, int month, int week)
        {
            // A child named "Text" is required. Numbers are shown unformatted.
            transform.Find("Text").GetComponent<Text>().text = year + "年目" + month + "月　第" + week + "週";
        }
    }
}
