/*
 * Drives a leader dropdown whose option list runs in step with the leaders list. RemoveLeaders
 * resets both lists to a single "none" entry, and AddLeader then appends to both.
 * SetSelectedLeader sets the choice from code and records it in shownValue. Update therefore
 * reacts only to choices the player makes, and uses them to move tutorial phase 3 forward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 練習リーダーの選択（0番は「なし」）
/// </summary>
public class SelectLeaderScript : MonoBehaviour
{
    private readonly List<Person> leaders = new List<Person>();
    private int shownValue;  // 画面が選んだ値（プレイヤーの選択と区別する）

    public void AddLeader(Person leader)
    {
        leaders.Add(leader);
        // A manager is labelled 監督 and a Player whose CaptainInt is 1 is labelled 主将. Any other
        // person, including one that is not a Player, is labelled 副主将.
        string role = leader.IsManager ? "監督" : (leader as Player)?.CaptainInt == 1 ? "主将" : "副主将";
        GetComponent<Dropdown>().AddOptions(new List<string> { role + " " + leader.NameFullNamePlate });
    }

    public void RemoveLeaders()
    {
        leaders.Clear();
        // The null entry at index 0 matches the "none" option, so each dropdown index points at
        // the same position in leaders.
        leaders.Add(null);
        Dropdown dropdown = GetComponent<Dropdown>();
        dropdown.ClearOptions();
        dropdown.AddOptions(new List<string> { "（なし）" });
    }

    public void SetSelectedLeader(Person leader)
    {
        // Both Id and IsManager must match, so a manager and a player that share an Id are kept
        // apart. If no entry matches, FindIndex gives -1, which is clamped to 0 ("none").
        int index = leader == null ? 0 : leaders.FindIndex(l => l != null && l.Id == leader.Id && l.IsManager == leader.IsManager);
        // shownValue is set together with the dropdown value, so Update does not count this change
        // as the player's choice.
        shownValue = GetComponent<Dropdown>().value = Mathf.Max(index, 0);

        // 選択の変更はシーンの onValueChanged と同じく、その場所のリーダーデータへ
        int placeId = DropFieldScript.GetPlaceId(transform);
        // The leader data is updated only when the dropdown sits under a place with a positive id.
        if (placeId > 0)
        {
            TrainingSceneScript.Instance.SetLeaderData(placeId);
        }
    }

    public Person GetSelectedLeader()
    {
        int index = GetComponent<Dropdown>().value;
        // Index 0 and any index outside leaders both give null.
        return index > 0 && index < leaders.Count ? leaders[index] : null;
    }

    /// <summary>
    /// プレイヤーがリーダーを選んだら（チュートリアル：リーダーが決まったら時間を進める説明へ）
    /// </summary>
    private void Update()
    {
        int value = GetComponent<Dropdown>().value;
        if (value == shownValue)
        {
            return;
        }
        shownValue = value;
        if (value > 0 && GameData.IsTutorialWaiting && GameData.TutorialPhase == 3)
        {
            GameData.TutorialPhase++;
            GameData.IsTutorialWaiting = false;
        }
    }
}
