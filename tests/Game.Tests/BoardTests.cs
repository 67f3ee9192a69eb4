/*
 * Drives the training scene through a host session and checks the board of players per training
 * place and day against the game data. Each test opens a new game's scene, issues text commands
 * such as select, click, drag, key and frame through the session, then reads scene objects back by
 * path and checks GameData. Place 0 is the rest list and places 1 to 6 are the panes
 * paneTrainPlaceRTfs[0] to [5], and PlayersAt, RowPath and Drop all turn a place id into a path
 * the same way. Lookups go through the stub Transform.Find, which makes any missing child, so a
 * path never gives null.
 */
using System.Collections.Generic;
using System.Linq;
using Training;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BoardTests : TestBase
{
    /// <summary>
    /// The rest list's content: the rows of players placed nowhere are its children.
    /// </summary>
    const string REST = "Panel/ScrollRest/Viewport/Content";

    static TrainingSceneScript Scene => TrainingSceneScript.Instance;
    static Transform Find(string path) => Scene.transform.Find(path);
    /// <summary>
    /// Place 4, for example, gives paneTrainPlaceRTfs[3]/ScrollTrain/Viewport/Content.
    /// </summary>
    static string ContentPath(int placeId) => placeId == 0 ? REST : "paneTrainPlaceRTfs[" + (placeId - 1) + "]/ScrollTrain/Viewport/Content";
    static List<Player> PlayersAt(int placeId)
    {
        Transform content = Find(ContentPath(placeId));
        // Each child row carries a DraggableRawPlayerTr, read in child order, so the list follows
        // the order of the rows.
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<DraggableRawPlayerTr>().Player).ToList();
    }
    /// <summary>The row's path as the host takes it ("name#k": the k-th of the rows).</summary>
    static string RowPath(Player player)
    {
        // Throws when the player is on none of places 0 to 6. The player's index in that place's
        // list is the k of name#k, so the path only holds until a drag changes the rows.
        int placeId = Enumerable.Range(0, 7).First(p => PlayersAt(p).Contains(player));
        return ContentPath(placeId) + "/RawPlayer(Clone)#" + PlayersAt(placeId).IndexOf(player);
    }
    /// <summary>
    /// FindObjectsOfType skips inactive objects, so only rows on active objects are found; the part
    /// is then looked up by name under the row.
    /// </summary>
    static GameObject RowPart(Player player, string name) =>
        Object.FindObjectsOfType<DraggableRawPlayerTr>().First(r => r.Player == player).transform.Find(name).gameObject;
    static Dropdown Drop(int placeId, string name) => Find("paneTrainPlaceRTfs[" + (placeId - 1) + "]/" + name).GetComponent<Dropdown>();
    /// <summary>
    /// GetComponent adds a Text when there is none, so a text never set reads as null rather than
    /// failing.
    /// </summary>
    static string Text(string path) => Find(path).GetComponent<Text>().text;
    /// <summary>
    /// The used cost goes in {0}; the total after the slash is the school's.
    /// </summary>
    static string CostText => "コスト {0} / " + GameData.GetMySchool().TotalCost;

    /// <summary>A new game's training scene; with a change to the game first, opened again after it.</summary>
    HostSession Open(System.Action beforeOpen = null)
    {
        HostSession session = StartNewGame();
        // The change goes in after the new game's scene is already up, which is why the scene is
        // loaded again.
        if (beforeOpen != null)
        {
            beforeOpen();
            // LoadScene only takes effect at the end of a frame, so frames are run for the scene
            // to be built again from the changed data.
            SceneManager.LoadScene("TrainingScene");
            session.Execute("frame 2");
        }
        return session;
    }

    static void Plan(HostSession session, int placeId, int training, int leader)
    {
        // The value is a dropdown index: in these tests drill 1 is Running, drill 2 is Sprint and
        // leader 1 is the manager.
        session.Execute("select paneTrainPlaceRTfs[" + (placeId - 1) + "]/SelectTraining " + training);
        session.Execute("click \"\" TrainingSceneScript SetTrainingData " + placeId);
        session.Execute("select paneTrainPlaceRTfs[" + (placeId - 1) + "]/SelectLeader " + leader);
        session.Execute("click \"\" TrainingSceneScript SetLeaderData " + placeId);
    }

    [Fact]
    public void PlanADayOnTheBoard()
    {
        Player first = null;
        HostSession session = Open(() =>
        {
            // Day 1 is set up before the scene opens: the first player at place 4, with Running as
            // that place's drill.
            first = GameData.GetMyPlayers()[0];
            first.TrainingDic[1] = 4;
            GameData.TrainingPlans[1][4] = GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Running);
        });

        // Rows placed per plan, the place's drill selected, the cost of place 4 counted.
        Assert.Equal(new[] { first }, PlayersAt(4));
        // Every other player is on the rest list.
        Assert.Equal(GameData.GetMyPlayers().Count - 1, PlayersAt(0).Count);
        Assert.Equal("ランニング", Drop(4, "SelectTraining").options[Drop(4, "SelectTraining").value].text);
        Assert.Equal(string.Format(CostText, 5), Text("viewCosts/Text"));

        // A drop changes the day's plan, both ways.
        Player second = PlayersAt(0)[0];
        // A row dropped on a place's scroll view joins that place; dropped on the rest list's
        // scroll view, it leaves every place for the day, so the day's key is removed.
        session.Execute("drag " + RowPath(second) + " " + "paneTrainPlaceRTfs[3]/ScrollTrain");
        session.Execute("drag " + RowPath(first) + " " + "Panel/ScrollRest");
        Assert.Equal(4, second.TrainingDic[1]);
        Assert.False(first.TrainingDic.ContainsKey(1));
        Assert.Equal(new[] { second }, PlayersAt(4));

        // Drill and leader picked are kept for that day only; the leader's heart match is shown.
        Plan(session, 4, 2, 1);
        // The heart icon text is filled once the place has a leader.
        Assert.NotEqual("", RowPart(second, "IconHeart").GetComponent<Text>().text);

        // The (i) button shows the picked drill with the place's leader, whose plate opens the manager pane.
        session.Execute("click paneTrainPlaceRTfs[3]/SelectTraining Training.SelectTrainingScript OnBtnInfo");
        Assert.Equal(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Sprint).Name, Text("PaneTrainingInfo/DspName"));
        // Trim covers an empty first or last name.
        string manager = (GameData.GetManager().NameFirst + " " + GameData.GetManager().NameLast).Trim();
        Assert.Equal(manager, Text("PaneTrainingInfo/rawPlate/DspName"));
        session.Execute("click PaneTrainingInfo PaneTrainingInfoScript OnLeaderClicked");
        // PaneManager starts inactive when it is first made by lookup, so active here means the
        // click showed it.
        Assert.True(Find("PaneManager").gameObject.activeSelf);
        Assert.Equal(manager, Text("PaneManager/rawPlate/DspName"));
        // Day 2 has no plan, so the drill goes back to index 0 and place 4 is empty; back on day
        // 1, the picks return and GameData holds them for that day only.
        session.Execute("click \"\" TrainingSceneScript OnSelectDay 2");
        Assert.Equal(0, Drop(4, "SelectTraining").value);
        Assert.Empty(PlayersAt(4));
        session.Execute("click \"\" TrainingSceneScript OnSelectDay 1");
        Assert.Equal(2, Drop(4, "SelectTraining").value);
        Assert.Equal(1, Drop(4, "SelectLeader").value);
        Assert.Equal(TrainingStrategy.TrainingPlan.Sprint, GameData.TrainingPlans[1][4].TrainingPlanEnum);
        Assert.Same(GameData.GetManager(), GameData.TrainingLeaders[1][4]);
        Assert.Null(GameData.TrainingPlans[2][4]);
        Assert.Null(GameData.TrainingLeaders[2][4]);
        Assert.Equal(string.Format(CostText, 5), Text("viewCosts/Text"));
    }

    [Fact]
    public void CopyThePreviousDayThenAdvance()
    {
        HostSession session = Open();
        Plan(session, 4, 1, 1);
        // The first two rest players, taken before the drags change the rest list.
        Player[] moved = PlayersAt(0).Take(2).ToArray();
        foreach (Player player in moved)
        {
            session.Execute("drag " + RowPath(player) + " paneTrainPlaceRTfs[3]/ScrollTrain");
        }

        session.Execute("click \"\" TrainingSceneScript OnSelectDay 2");
        session.Execute("click \"\" TrainingSceneScript OnBtnCopyTraining");
        // Copying asks first; the modal's yes copies day 1's rows, drill and leader into day 2.
        Assert.Contains("前日の練習スケジュールをコピーしますか？", session.Screen());
        session.Execute("click modalPanel ModalPanel OnBtnYes");
        Assert.Equal(moved, PlayersAt(4));
        Assert.All(moved, p => Assert.Equal(4, p.TrainingDic[2]));
        Assert.Equal(1, Drop(4, "SelectTraining").value);
        Assert.Equal(TrainingStrategy.TrainingPlan.Running, GameData.TrainingPlans[2][4].TrainingPlanEnum);
        Assert.Same(GameData.GetManager(), GameData.TrainingLeaders[2][4]);
        // Two players on the Running place give 10, where one gave 5.
        Assert.Equal(string.Format(CostText, 10), Text("viewCosts/Text"));

        // The right arrow advances one turn and shows the result pane, and place 4 still shows the
        // moved players.
        session.Execute("key RightArrow");
        Assert.Equal(1, GameData.NowTurn);
        Assert.True(Find("PaneResult").gameObject.activeSelf);
        Assert.Equal(moved, PlayersAt(4));
    }

    [Fact]
    public void PastDaysAreLocked()
    {
        // With NowTurn 2, day 1 counts as past and is locked, while day 3 stays editable.
        HostSession session = Open(() => GameData.NowTurn = 2);
        Player player = GameData.GetMyPlayers()[0];
        session.Execute("click \"\" TrainingSceneScript OnSelectDay 1");
        Assert.False(Drop(4, "SelectTraining").enabled);
        Assert.Equal("現在より前の日なので練習設定はできません。", Text("PaneMessage/TextMessage"));
        session.Execute("click \"\" TrainingSceneScript OnBtnCopyTraining");
        Assert.Contains("過去日では、練習スケジュールのコピーはできません。", session.Screen());
        session.Execute("click modalPanel ModalPanel OnBtnOk");

        session.Execute("click \"\" TrainingSceneScript OnSelectDay 3");
        Assert.True(Drop(4, "SelectTraining").enabled);
    }

    [Fact]
    public void RangeGoesUpAndDownAndIsRemembered()
    {
        HostSession session = Open();
        var advance = Find("advanceDates").GetComponent<AdvanceDates>();
        Assert.Equal(0, advance.GetRange());
        // Three presses from 0 stop at 2 (0, 1, 2, 2), so 2 is the top of the range; one press
        // down then gives 1.
        foreach (string key in new[] { "UpArrow", "UpArrow", "UpArrow" })
        {
            session.Execute("key " + key);
        }
        Assert.Equal(2, advance.GetRange());
        session.Execute("key DownArrow");
        Assert.Equal(1, advance.GetRange());
        // The new range is stored in the screen settings.
        Assert.Equal(1, ConfigData.ScreenStatus[ConfigData.ScreenUIKey.TimeAddRange]);
    }

    [Fact]
    public void IconsToggleAndTooltipHasLimits()
    {
        // With advice on, the heart match toggle also shows its explanation on screen.
        ConfigData.Instance.AdviceOn = true;
        HostSession session = Open();
        session.Execute("click \"\" TrainingSceneScript OnBtnHeartMatch");
        Assert.Contains("練習リーダーと生徒の相性", session.Screen());
        Assert.All(PlayersAt(0), p => Assert.True(RowPart(p, "IconHeart").activeSelf));
        session.Execute("click \"\" TrainingSceneScript OnBtnMotivation");
        Assert.All(PlayersAt(0), p => Assert.Equal("やる気" + p.Motivation, RowPart(p, "IconMotivation").GetComponent<Text>().text));
        session.Execute("click \"\" TrainingSceneScript OnBtnHeartMatch");
        session.Execute("click \"\" TrainingSceneScript OnBtnMotivation");
        // A second click of each button hides both icons again.
        Assert.All(PlayersAt(0), p => Assert.False(RowPart(p, "IconHeart").activeSelf || RowPart(p, "IconMotivation").activeSelf));

        GameObject tooltip = Find("tooltip").gameObject;
        // The tooltip methods are called on the scene directly, not through the session.
        Scene.ShowToolTip("ヒント", new Vector2(10, 20));
        Assert.True(tooltip.activeSelf);
        Assert.Equal("ヒント", Text("tooltip/Text"));
        Scene.HideToolTip();
        // From turn 28 the tooltip is not shown; at turn 27 it would be, but with advice off it is
        // not.
        GameData.NowTurn = 28;
        Scene.ShowToolTip("ヒント", Vector2.zero);
        Assert.False(tooltip.activeSelf);
        GameData.NowTurn = 27;
        ConfigData.Instance.AdviceOn = false;
        Scene.ShowToolTip("ヒント", Vector2.zero);
        Assert.False(tooltip.activeSelf);
    }

    [Fact]
    public void ArrangeAndTournamentWriteThePlanBack()
    {
        HostSession session = Open();
        Plan(session, 4, 1, 1);
        // Picking on the board alone leaves GameData unchanged; the click that leaves for the
        // arrange scene writes the plan back.
        Assert.Null(GameData.TrainingPlans[1][4]);
        session.Execute("click \"\" TrainingSceneScript BtnArrangeClick");
        // ArrangeScene is not one of the stub's scenes, so it is only recorded as requested.
        Assert.Equal("ArrangeScene", SceneManager.RequestedScene);
        Assert.Equal(TrainingStrategy.TrainingPlan.Running, GameData.TrainingPlans[1][4].TrainingPlanEnum);
        Assert.Same(GameData.GetManager(), GameData.TrainingLeaders[1][4]);

        GameData.IsStartingTournamentGame = true;
        session.Execute("click \"\" TrainingSceneScript BtnTournamentClick");
        Assert.Equal("TournamentScene", SceneManager.RequestedScene);
        // Leaving for the tournament clears the starting flag.
        Assert.False(GameData.IsStartingTournamentGame);
    }

    [Fact]
    public void TutorialStepsTakenOnTheBoard()
    {
        HostSession session = StartNewGame(tutorial: true);
        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnYes");
        // Leader index 0 here; the frame after it moves the tutorial to phase 2.
        Plan(session, 4, 1, 0);
        session.Execute("frame");
        Assert.Equal(2, GameData.TutorialPhase);
        Assert.Contains("休養リストにいる生徒をドラッグして", session.Screen());

        // Drags the top rest row until one row is left: the phase stays 2 until the last drag
        // empties the rest list.
        while (PlayersAt(0).Count > 1)
        {
            session.Execute("drag " + REST + "/RawPlayer(Clone)#0 paneTrainPlaceRTfs[3]/ScrollTrain");
        }
        Assert.Equal(2, GameData.TutorialPhase);
        session.Execute("drag " + REST + "/RawPlayer(Clone)#0 paneTrainPlaceRTfs[3]/ScrollTrain");
        Assert.Equal(3, GameData.TutorialPhase);

        // Picking leader index 1 then moves the tutorial to phase 4.
        Plan(session, 4, 1, 1);
        session.Execute("frame");
        Assert.Equal(4, GameData.TutorialPhase);
        Assert.Contains("『翌日へ』を押してください", session.Screen());
    }

    [Fact]
    public void SchoolRowPicksTheRival()
    {
        HostSession session = Open();
        School school = new SchoolDao().LoadSchool(1302);
        Transform pane = Find("PaneSchoolList");
        pane.GetComponent<PaneSchoolListScript>().ShowSchoolList(new List<School> { school });
        // The pane was made inactive on its first lookup, as a Pane name right under the scene
        // root, so it is shown before its row is clicked.
        pane.gameObject.SetActive(true);
        session.Execute("click PaneSchoolList/ScrollView/Viewport/Content/RawSchool(Clone)#0 RawSchoolScript OnClick");
        // Clicking the row makes that school the rival for special training id 1 and closes the
        // pane.
        Assert.Equal(1, GameData.GetMySchool().SpecialTrainingId);
        Assert.Equal(school.Id, GameData.GetMySchool().SpecialTrainingRivalId);
        Assert.False(pane.gameObject.activeSelf);
    }
}
