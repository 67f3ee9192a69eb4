/*
 * Manager pane with two modes. Full shows a manager's or leader's name and abilities, plus the
 * career record for the manager. Editor lets the player spend a year-end bonus one point at a time
 * on the four leader skills. Points go into the Manager as soon as they are added, and addedPoints
 * only tracks them for the "+n" display. Editor mode hides the close button, so the only exit
 * within this pane is OK once every point is spent.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 監督画面（情報表示と、年末のボーナスポイントの割り振り）
/// </summary>
public class PaneManagerScript : MonoBehaviour
{
    public enum MODE
    {
        Full,   // 情報表示
        Editor  // ポイント割り振り
    }

    /// <summary>
    /// The order matters: indexes 0 to 3 here match DspSkill0 to 3, BtnPlus0 to 3, addedPoints and
    /// the values array in Refresh.
    /// </summary>
    private static readonly TrainingStrategy.LeaderSkill[] skills =
    {
        TrainingStrategy.LeaderSkill.Fielding,
        TrainingStrategy.LeaderSkill.Battery,
        TrainingStrategy.LeaderSkill.Batting,
        TrainingStrategy.LeaderSkill.Running
    };

    [SerializeField] FixedRawPlate rawPlate = null;

    private Manager manager;
    private int restPoint;
    /// <summary>
    /// Points added to each skill in this session, shown as "+n" and reset each time the pane is
    /// shown.
    /// </summary>
    private int[] addedPoints = new int[4];

    public MODE Mode { get; set; }

    /// <summary>
    /// 監督（またはリーダー）の情報を表示する。position 0 は監督本人で通算成績も出す
    /// </summary>
    public void ShowManagerInfo(Manager manager, int position, bool isCloseButton)
    {
        Mode = MODE.Full;
        this.manager = manager;
        rawPlate.Init(manager.NameFirst, manager.NameLast, false, false, position);
        transform.Find("DspRecord").GetComponent<Text>().text = position == 0
            ? "通算" + manager.CountTotalWin + "勝　甲子園出場" + manager.CountEntryKoushien + "回" : "";
        transform.Find("BtnClose").gameObject.SetActive(isCloseButton);
        transform.Find("BtnClose/Text").GetComponent<Text>().text = "閉じる";
        // View mode has no points to spend, so the plus and OK buttons stay hidden.
        restPoint = 0;
        addedPoints = new int[4];
        Refresh();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 年末のボーナスポイントを監督の能力に割り振る
    /// </summary>
    public void ShowManagerEditor(Manager manager, int bonus)
    {
        Mode = MODE.Editor;
        this.manager = manager;
        rawPlate.Init(manager.NameFirst, manager.NameLast, false, false, 0);
        transform.Find("DspRecord").GetComponent<Text>().text = "";
        transform.Find("BtnClose").gameObject.SetActive(false);
        // With a bonus of 0, the OK button is visible at once.
        restPoint = bonus;
        addedPoints = new int[4];
        Refresh();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// index（0:野手 1:バッテリー 2:打撃 3:走塁）に1ポイント足す
    /// </summary>
    public void OnBtnPlus(int index)
    {
        // Points cannot be taken back. Example: with a bonus of 3, pressing index 2 three times
        // raises SkillBat by 3, shows "+3" and leaves 0 points, which reveals OK.
        if (restPoint > 0)
        {
            AddSkill(index, 1);
            restPoint--;
            Refresh();
        }
    }

    /// <summary>
    /// 割り振りの決定（ポイントを使い切ると押せる）
    /// </summary>
    public void OnBtnOk()
    {
        if (restPoint == 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnBtnClose()
    {
        gameObject.SetActive(false);
    }

    private void AddSkill(int index, int value)
    {
        addedPoints[index] += value;
        // Running is the default branch, so any skill not matched above adds to SkillRun.
        switch (skills[index])
        {
            case TrainingStrategy.LeaderSkill.Fielding:
                manager.SkillFielder += value;
                break;
            case TrainingStrategy.LeaderSkill.Battery:
                manager.SkillBattery += value;
                break;
            case TrainingStrategy.LeaderSkill.Batting:
                manager.SkillBat += value;
                break;
            default:
                manager.SkillRun += value;
                break;
        }
    }

    private void Refresh()
    {
        int[] values = { manager.SkillFielder, manager.SkillBattery, manager.SkillBat, manager.SkillRun };
        bool isEditor = Mode == MODE.Editor;
        transform.Find("DspCharacter").GetComponent<Text>().text = "人間性 " + manager.Humanity + "　性格 " + manager.CharacterString();
        for (int i = 0; i < skills.Length; i++)
        {
            // Each line shows the skill name, the Ability40ToStr text and the raw value in
            // parentheses, followed by the added points if any.
            transform.Find("DspSkill" + i).GetComponent<Text>().text = TrainingStrategy.LeaderSkillToString(skills[i]) + " "
                + Player.Ability40ToStr(values[i]) + "(" + values[i] + ")" + (addedPoints[i] > 0 ? " +" + addedPoints[i] : "");
            SetButton("BtnPlus" + i, "＋", isEditor && restPoint > 0);
        }
        transform.Find("DspRest").GetComponent<Text>().text = isEditor ? "残りポイント " + restPoint : "";
        SetButton("BtnOk", "決定", isEditor && restPoint == 0);
    }

    private void SetButton(string name, string label, bool isActive)
    {
        transform.Find(name).gameObject.SetActive(isActive);
        transform.Find(name + "/Text").GetComponent<Text>().text = label;
    }
}
