/*
 * One row of a school list; a click either selects the school in the list or sets it as the rival.
 * In select mode the row marks itself and clears its siblings, and stores the school on the
 * PaneSchoolListScript four levels up. It then fills and shows the sibling PaneSchool pane and
 * asks the list to check whether a game is possible. In rival mode it writes the choice into the
 * own school, leaves selection mode and closes the list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 学校リストの行
/// </summary>
public class RawSchoolScript : MonoBehaviour
{
    public enum TouchMode
    {
        SelectList,  // 練習試合の申込先
        SelectRival  // 特訓の対抗相手
    }

    public TouchMode Mode { get; set; }
    public School School { get; set; }

    /// <summary>
    /// 行の幅を学校名に合わせる
    /// </summary>
    public void ResizeText()
    {
        // The row's width is the renderer's, which is not part of this code.
    }

    /// <summary>
    /// リストの全ての行の選択を外す
    /// </summary>
    public void DeselectAll(object sender)
    {
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            // Every sibling row needs a Selected child, or Find returns null and this line throws.
            transform.parent.GetChild(i).Find("Selected").gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        // Depends on the row sitting exactly four transforms below the list pane.
        PaneSchoolListScript paneSchoolList = transform.parent.parent.parent.parent.GetComponent<PaneSchoolListScript>();
        if (Mode == TouchMode.SelectList)
        {
            DeselectAll(this);
            Transform selected = transform.Find("Selected");
            selected.GetComponent<Text>().text = "選択中";
            selected.gameObject.SetActive(true);

            paneSchoolList.SelectedSchool = School;
            PaneSchoolScript paneSchool = paneSchoolList.transform.parent.Find("PaneSchool").GetComponent<PaneSchoolScript>();
            paneSchool.SetSchool(School);
            paneSchool.gameObject.SetActive(true);
            paneSchoolList.CheckGameEnable(School);
        }
        else
        {
            // 特訓（対抗策）の相手に決める
            GameData.GetMySchool().SpecialTrainingId = 1;
            GameData.GetMySchool().SpecialTrainingRivalId = School.Id;
            // Selection mode is switched off before the list closes.
            GameData.IsSelectSpecialTrainingMode = false;
            paneSchoolList.OnBtnClose();
        }
    }
}
