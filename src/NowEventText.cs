/*
 * Sets the label of the target tournament display to the given text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Training
{
    /// <summary>
    /// 目標の大会の表示
    /// </summary>
    public class NowEventText : MonoBehaviour
    {
        public void SetText(string text)
        {
            transform.Find("Text").GetComponent<Text>().text = text;
        }
    }
}
