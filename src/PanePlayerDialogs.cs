/*
 * Shows one player's stats in a fielder or pitcher panel. Both panels are children of a single
 * scene object, which is found lazily through TrainingSceneScript. ShowDialog turns on the
 * requested panel and hides the other, builds a list of text rows from the player's abilities,
 * special skills and (for own players) status, and writes them into DspRow0, DspRow1 and so on.
 * The player last shown is kept so the captain buttons act on it, so OnBtnCaptain needs an earlier
 * ShowDialog. A school set through SetCurrentSchool is used for the profile line when ShowDialog
 * gets no school.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WindowSort;

/// <summary>
/// 選手ダイアログ（野手用と投手用）
/// </summary>
[RequireComponent(typeof(WindowElement))]
public class PanePlayerDialogs : MonoBehaviour
{
    private static PanePlayerDialogs instance = null;
    /// <summary>
    /// Indexed by position number 1 to 9. Index 0 is blank because position 0 is shown as the bench
    /// label instead.
    /// </summary>
    private static readonly string[] positionStrs = { "", "投手", "捕手", "一塁手", "二塁手", "三塁手", "遊撃手", "左翼手", "中堅手", "右翼手" };

    private School currentSchool;
    private Player shownPlayer;

    /// <summary>
    /// TrainingSceneScript の "PanePlayerDialogs" から初回に取得する
    /// </summary>
    public static PanePlayerDialogs Instance
    {
        get
        {
            if (instance == null)
            {
                // Cached in the static field, so later calls skip the scene search.
                instance = TrainingSceneScript.Instance.transform.Find("PanePlayerDialogs").GetComponent<PanePlayerDialogs>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 開いているダイアログを全て閉じる
    /// </summary>
    public void ClearDialogView()
    {
        transform.Find("PaneFielderDialog").gameObject.SetActive(false);
        transform.Find("PanePitcherDialog").gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 他校の選手を見る時の学校（自校なら null）
    /// </summary>
    public void SetCurrentSchool(School school)
    {
        currentSchool = school;
    }

    /// <summary>
    /// 選手の情報を野手／投手として表示する。isMyPlayer なら体力・やる気・調子も出す
    /// </summary>
    public void ShowDialog(Player player, bool isFront, PanePlayerDialogMode mode, School school, bool isMyPlayer)
    {
        if (isFront)
        {
            GetComponent<WindowElement>().SetFront();
        }
        gameObject.SetActive(true);
        Transform dialog = transform.Find(mode == PanePlayerDialogMode.PITCHER ? "PanePitcherDialog" : "PaneFielderDialog");
        // Hides the other panel so only one of the two is visible after a mode switch.
        transform.Find(mode == PanePlayerDialogMode.PITCHER ? "PaneFielderDialog" : "PanePitcherDialog").gameObject.SetActive(false);
        dialog.gameObject.SetActive(true);

        shownPlayer = player;
        // Relies on every player being created as a Pitcher; any other Player subtype makes this
        // cast throw.
        Pitcher pitcher = (Pitcher)player;
        // The profile school is taken in this order: the argument, then the school from
        // SetCurrentSchool, then the own school.
        School belong = school ?? currentSchool ?? GameData.GetMySchool();
        var rows = new List<string>();
        if (mode == PanePlayerDialogMode.PITCHER)
        {
            rows.Add("投球フォーム " + pitcher.ArmAngleStr);
            rows.Add("球速 " + pitcher.GetBallSpeed() + "km/h");
            rows.Add(AbilityRow("コントロール", pitcher.GetControl()));
            rows.Add(AbilityRow("スタミナ", player.Toughness));
            rows.Add(AbilityRow("投球", pitcher.SkillPitching));
            rows.Add(AbilityRow("牽制", pitcher.SkillPickOff));
            string balls = "";
            foreach (KeyValuePair<SpecialBall, int> ball in pitcher.SpecialBallList)
            {
                balls += (balls.Length > 0 ? "　" : "") + ball.Key.Name + ball.Value;
            }
            rows.Add("変化球 " + (balls.Length > 0 ? balls : "なし"));
        }
        else
        {
            rows.Add(GameDictionalies.GetHandStr(pitcher.BatHand) + "　" + GameDictionalies.GetBatterTypeStr(player.GetBatterType()));
            rows.Add(AbilityRow("ミート", pitcher.GetMeet()));
            rows.Add(AbilityRow("長打", player.GetLongHit()));
            rows.Add(AbilityRow("バント", player.SkillBant));
            rows.Add(AbilityRow("走力", player.RunSpeed));
            rows.Add(AbilityRow("走塁", player.SkillRun));
            rows.Add(AbilityRow("肩力", player.ThrowPow));
            rows.Add(AbilityRow("守備", pitcher.NowPositionDefence));
            rows.Add(AbilityRow("野球脳", player.Wisdom));
        }
        string skills = "";
        foreach (KeyValuePair<Player.Skill, int> skill in player.SpecialSkills)
        {
            skills += (skills.Length > 0 ? "　" : "") + GameDictionalies.GetSkillStr(skill.Key) + skill.Value;
        }
        rows.Add("特殊能力 " + (skills.Length > 0 ? skills : "なし"));
        // For other schools' players this row is an empty string, which blanks any status left in
        // the label from an earlier own player.
        rows.Add(isMyPlayer ? "体力 " + player.NowEnergy + "　やる気 " + player.Motivation + "　調子 " + player.Condition : "");

        dialog.Find("DspName").GetComponent<Text>().text = player.NameFullNamePlate;
        // Grade is NowYear − EnterYear + 1. The position text comes from positionStrs only for 1
        // to 9; anything else, including 0, shows 控え.
        dialog.Find("DspProfile").GetComponent<Text>().text = belong.Name + "　" + player.GetGrade(GameData.NowYear) + "年　"
            + (player.NowPosition > 0 && player.NowPosition < positionStrs.Length ? positionStrs[player.NowPosition] : "控え");
        // Pitcher mode builds 9 rows and fielder mode 10, so the panels need DspRow0 up to DspRow8
        // or DspRow9. A missing child makes Find return null and this line throw.
        for (int i = 0; i < rows.Count; i++)
        {
            dialog.Find("DspRow" + i).GetComponent<Text>().text = rows[i];
        }
        // 自校の選手は主将・副主将に指名できる
        SetCaptainButton(dialog.Find("BtnCaptain"), "主将に指名", isMyPlayer);
        // Both buttons are hidden for other schools' players.
        SetCaptainButton(dialog.Find("BtnSubCaptain"), "副主将に指名", isMyPlayer);
    }

    private void SetCaptainButton(Transform button, string label, bool isActive)
    {
        button.gameObject.SetActive(isActive);
        // The label is rewritten each time, even when the button is hidden.
        button.Find("Text").GetComponent<Text>().text = label;
    }

    /// <summary>
    /// 表示中の選手を主将（1）か副主将（2）に指名する。前任者は外れる
    /// </summary>
    public void OnBtnCaptain(int captainInt)
    {
        // Clears this number from every own player who holds it before giving it to the shown
        // player, so the title moves instead of being shared.
        foreach (Player player in GameData.GetMyPlayers())
        {
            if (player.CaptainInt == captainInt)
            {
                player.CaptainInt = 0;
            }
        }
        shownPlayer.CaptainInt = captainInt;
        // Refreshes the scene's leader display after the change.
        TrainingSceneScript.Instance.RefreshLeaders();
    }

    private string AbilityRow(string label, int value)
    {
        // For example, 23 gives rank index 23 / 5 = 4, so the row reads "ミート C(23)".
        return label + " " + Player.Ability40ToStr(value) + "(" + value + ")";
    }
}
