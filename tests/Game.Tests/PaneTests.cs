/*
 * Drives the training scene through HostSession commands and checks what the panes show: the
 * tutorial refusal and the quit dialog, the result pane, appointing captains, and the
 * event-message and manager-editor panes built on their own. Execute takes a text command that
 * names an object path, a component and a method with its argument. Its returned output, like
 * Screen(), is read as lines of "path: text". The helpers resolve paths either under the
 * TrainingScene root or under a pane the test creates, and read a Text component or the active
 * flag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaneTests : TestBase
{
    const string Root = "TrainingScene/";

    /// <summary>
    /// An object counts as shown only when GameObject.Find returns it. TextOf throws on a path that
    /// isn't found.
    /// </summary>
    static bool Shown(string path) => GameObject.Find(Root + path) != null;

    static string TextOf(string path) => GameObject.Find(Root + path).GetComponent<Text>().text;

    static string TextIn(Component pane, string path) => pane.transform.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// Reads the child's own activeSelf flag. transform.Find reaches inactive children, so a hidden
    /// button can still be checked.
    /// </summary>
    static bool ShownIn(Component pane, string path) => pane.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void RefusedAdvanceShowsOkTutorialNoEndsItAndQuitAsksYesOrNo()
    {
        // With the tutorial on, the first frame asks whether to take the explanation and hides the
        // Next button.
        HostSession session = StartNewGame(tutorial: true);
        session.Execute("frame");
        Assert.Equal("ゲームの説明を受けますか？", TextOf("PaneEventMessage/Question/DspText"));
        Assert.False(Shown("PaneEventMessage/BtnNext"));

        // Advancing during the tutorial is refused with an OK-only modal, and the turn is still 0
        // after the modal is dismissed.
        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        // The scene's Main holds the same ModalPanel that ModalPanel.Instance() returns, so either
        // reference can be used for the checks.
        ModalPanel modal = GameObject.Find("TrainingScene").GetComponent<Main>().ModalPanel;
        Assert.Same(modal, ModalPanel.Instance());
        Assert.True(modal.IsPanelActive());
        string screen = session.Screen();
        Assert.Contains("modalPanel/modalPanelObject/DspQuestion: チュートリアル中なので、これ以上時間を進められません。", screen);
        Assert.Contains("modalPanel/modalPanelObject/BtnOk/Text: OK", screen);
        Assert.False(Shown("modalPanel/modalPanelObject/BtnYes"));
        session.Execute("click modalPanel ModalPanel OnBtnOk");
        Assert.False(modal.IsPanelActive());
        Assert.Equal(0, GameData.NowTurn);

        // Answering No shows the manager's reply under the manager's name and leaves the tutorial
        // at phase 99.
        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNo");
        Assert.Equal("いや大丈夫。もう慣れた事だ。", TextOf("PaneEventMessage/DspMessage"));
        Assert.Equal(GameData.GetManager().NameFull, TextOf("PaneEventMessage/DspName"));
        Assert.Equal(99, GameData.TutorialPhase);

        // Closing the game asks Yes or No with OK hidden. No only closes the modal, and only Yes
        // sets Application.QuitRequested.
        session.Execute("click PaneSystem PaneSystemScript OnBtnCloseClicked");
        Assert.Equal("ゲームを終了しますか?", TextOf("modalPanel/modalPanelObject/DspQuestion"));
        Assert.True(Shown("modalPanel/modalPanelObject/BtnYes") && Shown("modalPanel/modalPanelObject/BtnNo"));
        Assert.False(Shown("modalPanel/modalPanelObject/BtnOk"));
        session.Execute("click modalPanel ModalPanel OnBtnNo");
        Assert.False(modal.IsPanelActive() || Application.QuitRequested);
        session.Execute("click PaneSystem PaneSystemScript OnBtnCloseClicked");
        session.Execute("click modalPanel ModalPanel OnBtnYes");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void ClosingTheResultPaneShowsThePendingEvent()
    {
        HostSession session = StartNewGame();
        // Advancing one day opens the result pane. The event queued for that day appears only once
        // the pane is closed.
        Assert.Contains("調子", session.Execute("click \"\" TrainingSceneScript BtnNextClick 0"));
        session.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose");
        Assert.False(Shown("PaneResult"));
        Assert.StartsWith("練習画面では", TextOf("PaneEventMessage/DspMessage"));
    }

    [Fact]
    public void ResultPaneListsLeadHumanitySkillsAndPitches()
    {
        StartNewGame();
        // Snapshot of the players before the changes. CheckAndAddLogs compares it with the current
        // players and writes each player's differences into the log under that player.
        var before = GameUtil.CreateTmpPlayerList();
        var player = (Pitcher)GameData.GetMyPlayers()[0];
        player.Lead += 3;
        player.Humanity += 1;
        player.SpecialSkills[Player.Skill.Eye] = player.Eye + 1;
        SpecialBall ball = GameData.GetAllSpecialBalls()[(int)SpecialBall.BallEnum.Slider];
        // Adds one slider level whether or not the player already has the pitch, so the logged
        // change is +1 either way.
        player.SpecialBallList[ball] = (player.SpecialBallList.TryGetValue(ball, out int level) ? level : 0) + 1;
        var log = new TrainingResultLog();

        GameObject.Find("TrainingScene").transform.Find("PaneResult").GetComponent<TrainingResult.PaneTrainResultScript>().CheckAndAddLogs(before, log);
        // Changes appear as a name with its +delta, joined by full-width spaces and ending in a
        // newline, in the order lead, humanity, special skills, pitches.
        Assert.Equal("リード+3　人間性+1　" + GameDictionalies.GetSkillStr(Player.Skill.Eye) + "+1　" + ball.Name + "+1\n", log.Log[player]);
    }

    [Fact]
    public void NoCaptainIsRefusedUntilAPlayersDialogAppointsOne()
    {
        HostSession session = StartNewGame();
        GameData.GetCaptain().CaptainInt = 0; // the captain has left
        // Advancing without a captain is refused with a message asking for a captain and a
        // vice-captain.
        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        Assert.StartsWith("練習前にキャプテンと副キャプテンを指名してください。", TextOf("PaneEventMessage/DspMessage"));

        // A row opens its player's dialog; appointed vice, then captain, each former holder released.
        var players = GameData.GetMyPlayers();
        Player vice = players.Single(p => p.CaptainInt == 2);
        // Picks the first player with no role and a TrainingPosition other than 1. The click uses
        // k as the row index, so the test expects the rest list to keep GetMyPlayers order.
        int k = players.FindIndex(p => p.CaptainInt == 0 && p.TrainingPosition != 1);
        session.Execute("click Panel/ScrollRest/Viewport/Content/RawPlayer(Clone)#" + k + " Training.DraggableRawPlayerTr OnClick");
        Assert.Equal(players[k].NameFullNamePlate, TextOf("PanePlayerDialogs/PaneFielderDialog/DspName"));
        // The argument is the role number: 2 appoints the vice-captain and 1 the captain.
        session.Execute("click PanePlayerDialogs PanePlayerDialogs OnBtnCaptain 2");
        Assert.Equal(0, vice.CaptainInt);
        session.Execute("click PanePlayerDialogs PanePlayerDialogs OnBtnCaptain 1");
        Assert.Same(players[k], GameData.GetCaptain());
        // The leader dropdown of the fourth place (array index 3) now lists the new captain under
        // the captain prefix.
        Assert.Contains(GameObject.Find(Root + "paneTrainPlaceRTfs[3]/SelectLeader").GetComponent<Dropdown>().options, o => o.text == "主将 " + players[k].NameFullNamePlate);

        // With both roles filled again, the advance goes through and the turn moves to 1.
        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        Assert.Equal(1, GameData.NowTurn);
    }

    [Fact]
    public void BackRunsTheBackEventAnswersRunOnlyTheirActionAndTheChosenOptionIsKept()
    {
        // The pane sits on a bare GameObject, so its callbacks and texts are tested without a
        // scene. ran records in order which events fired.
        var pane = new GameObject("PaneEventMessage").AddComponent<PaneEventMessageScript>();
        string ran = "";
        pane.MessageIndex = 0;
        pane.MessangerName = new[] { "A", "B" };
        pane.Messages = new[] { "one", "two" };
        pane.MessageBackEvent = () => ran += "back ";
        pane.MessageEndEvent = () => ran += "end ";
        pane.ShowMessage(true);
        // Next moves to the second message, so its speaker B is shown.
        pane.OnBtnNext();
        Assert.Equal("B", TextIn(pane, "DspName"));
        // Back runs only the back event, not the end event, and hides the pane.
        pane.OnBtnBack();
        Assert.Equal("back ", ran);
        Assert.False(pane.gameObject.activeSelf);

        // A question ends the messages: its answer runs instead of the end event; no back event, no Back.
        pane.MessageIndex = 0;
        pane.MessageBackEvent = null;
        // The YesNo kind shows the Yes and No buttons. Since ran still holds "back " from before,
        // "back no " means only the No answer ran.
        pane.ShowMessageQuestion("t", "q?", "YesNo", () => ran += "yes ", () => ran += "no ");
        Assert.True(ShownIn(pane, "Question/BtnYes") && ShownIn(pane, "Question/BtnNo"));
        Assert.False(ShownIn(pane, "BtnBack"));
        pane.OnBtnNo();
        Assert.Equal("back no ", ran);

        // Options with their explanations; the chosen one is kept and the end event runs.
        pane.MessageIndex = 1;
        // Option i is shown with explanation i, so option 1 gets "b" with "y".
        pane.OptionExplains = new[] { "x", "y" };
        pane.ShowSelectMessage(new[] { "a", "b" });
        Assert.False(ShownIn(pane, "BtnNext"));
        Assert.Equal("b", TextIn(pane, "Options/BtnOption1/Text"));
        Assert.Equal("y", TextIn(pane, "Options/BtnOption1/DspExplain"));
        // Choosing option 1 stores it for GetSelectedOption and runs the end event, which appends
        // after "back no ".
        pane.OnBtnOption(1);
        Assert.Equal(1, pane.GetSelectedOption());
        Assert.Equal("back no end ", ran);
        // With a single option, the second button is hidden and option 0's explanation is empty.
        pane.ShowSelectMessage(new[] { "c" });
        Assert.Equal("", TextIn(pane, "Options/BtnOption0/DspExplain"));
        Assert.False(ShownIn(pane, "Options/BtnOption1"));
    }

    [Fact]
    public void ManagerEditorSpreadsExactlyTheBonusPoints()
    {
        var pane = new GameObject("PaneManager").AddComponent<PaneManagerScript>();
        var manager = new Manager { SkillBat = 10 };
        // The editor opens with 2 points to spend. The final values show that button 2 raises
        // SkillBat and button 3 raises SkillRun.
        pane.ShowManagerEditor(manager, 2);
        Assert.Equal(PaneManagerScript.MODE.Editor, pane.Mode);
        pane.OnBtnPlus(2);
        Assert.Equal("残りポイント 1", TextIn(pane, "DspRest"));
        // OK is refused while a point is left, so the pane stays open.
        pane.OnBtnOk();
        Assert.True(pane.gameObject.activeSelf);
        // Only one point remains, so the second press on button 3 adds nothing. SkillRun ends at
        // 1, not 2, and OK then closes the pane.
        pane.OnBtnPlus(3);
        pane.OnBtnPlus(3);
        pane.OnBtnOk();
        Assert.Equal(11, manager.SkillBat);
        Assert.Equal(1, manager.SkillRun);
        Assert.False(pane.gameObject.activeSelf);
    }
}
