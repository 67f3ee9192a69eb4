/*
 * Fills a fixed, non-draggable name plate with the full name and a one-character position label,
 * and colors the name by the player's status.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 名前の札（ドラッグしない選手の行）
/// </summary>
public class FixedRawPlate : MonoBehaviour
{
    private static readonly string[] positionStrs = { "監", "投", "捕", "一", "二", "三", "遊", "左", "中", "右" };

    /// <summary>
    /// 名前と守備位置（0 は監督、範囲外は無し）を表示し、故障中・休部中は名前の色を変える
    /// </summary>
    public void Init(string nameFirst, string nameLast, bool isInjury, bool isSabotage, int position)
    {
        Text dspName = transform.Find("DspName").GetComponent<Text>();
        // Trim drops the joining space when one name part is empty.
        dspName.text = (nameFirst + " " + nameLast).Trim();
        // Injury wins over sabotage, so a player who is both shows red, not grey.
        dspName.color = isInjury ? new Color(1, 0, 0, 1) : isSabotage ? new Color(0.5f, 0.5f, 0.5f, 1) : Color.white;
        transform.Find("DspPosition").GetComponent<Text>().text = position >= 0 && position < positionStrs.Length ? positionStrs[position] : "";
    }
}
