/*
 * Fills the school pane's child Text labels from one School and hides the pane from its close
 * button. SetActiveCloseButton lets callers show the pane without the button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 学校画面
/// </summary>
public class PaneSchoolScript : MonoBehaviour
{
    public void SetSchool(School school)
    {
        SetText("Name", school.Name);
        SetText("State", GameDictionalies.GetStateName(school.StateId));
        // Any type other than Public is labelled 私立.
        SetText("Type", school.SchoolTypeEnum == School.SchoolType.Public ? "公立" : "私立");
        SetText("Popular", "人気 " + school.Popular);
        SetText("Ground", school.IsProduceGround ? "グラウンド提供あり" : "グラウンド提供なし");
        SetText("BtnClose/Text", "閉じる");
    }

    public void SetActiveCloseButton(bool isActive)
    {
        transform.Find("BtnClose").gameObject.SetActive(isActive);
    }

    public void OnBtnClose()
    {
        gameObject.SetActive(false);
    }

    private void SetText(string childName, string text)
    {
        // childName can be a path such as "BtnClose/Text". A missing child makes Find return null
        // and this line throw.
        transform.Find(childName).GetComponent<Text>().text = text;
    }
}
