using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaneTests : TestBase
{
    const string Root = "TrainingScene/";

    static bool Shown(string path) => GameObject.Find(Root + path) != null;

    static string TextOf(string path) => GameObject.Find(Root + path).GetComponent<Text>().text;

    static string TextIn(Component pane, string path) => pane.transform.Find(path).GetComponent<Text>().text;

    static bool ShownIn(Component pane, string path) => pane.transform.Find(path).gameObject.activeSelf;

    [Fact]
    public void EventOnAnAdvancedDayShowsItsMessagesInOrderThenRunsWhatFollows()
    {
        HostSession session = StartNewGame();
        ConfigData.Instance.AdviceOn = false;
        GameData.NowTurn = 48; // the Sunday before June's lottery day
        session.Execute("frame");

        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        session.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose");
        Assert.Equal("今日は大会の抽選日です。\nどこと当たるかドキドキしますね！", TextOf("PaneEventMessage/DspMessage"));
        Assert.Equal(GameData.Support.NameFull, TextOf("PaneEventMessage/DspName"));

        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNext");
        Assert.Equal("………", TextOf("PaneEventMessage/DspMessage"));

        // After the last message the lottery is drawn and its result announced.
        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNext");
        Assert.True(Shown("PaneEventMessage"));
        Assert.NotEqual("………", TextOf("PaneEventMessage/DspMessage"));
        Assert.True(TournamentManager.IsExistTournament());
    }

    [Fact]
    public void RefusedAdvanceShowsOkAndQuitAsksYesOrNo()
    {
        HostSession session = StartNewGame(tutorial: true);
        session.Execute("frame");
        Assert.Equal("ゲームの説明を受けますか？", TextOf("PaneEventMessage/Question/DspText"));

        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        ModalPanel modal = GameObject.Find("TrainingScene").GetComponent<Main>().ModalPanel;
        Assert.Same(modal, ModalPanel.Instance());
        Assert.True(modal.IsPanelActive());
        string screen = session.Screen();
        Assert.Contains("modalPanel/modalPanelObject/DspQuestion: チュートリアル中なので、これ以上時間を進められません。", screen);
        Assert.Contains("modalPanel/modalPanelObject/BtnOk/Text: OK", screen);
        Assert.DoesNotContain("BtnYes/Text: はい", screen.Replace("Question/BtnYes", ""));
        session.Execute("click modalPanel ModalPanel OnBtnOk");
        Assert.False(modal.IsPanelActive());
        Assert.Equal(0, GameData.NowTurn);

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
    public void ResultPaneListsEachPlayersChangesAndClosingGoesOn()
    {
        HostSession session = StartNewGame();
        session.Execute("frame");

        Player first = GameData.GetMyPlayers()[0];
        int motivation = first.Motivation;

        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        Assert.True(Shown("PaneResult"));
        Assert.Equal(first.NameFullNamePlate, TextOf("PaneResult/Contents/RawResult(Clone)/DspName"));
        Assert.Contains("やる気+" + (first.Motivation - motivation), TextOf("PaneResult/Contents/RawResult(Clone)/DspLog"));

        // Closing refreshes the day and shows the pending event: the first advice.
        session.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose");
        Assert.False(Shown("PaneResult"));
        Assert.StartsWith("練習画面では", TextOf("PaneEventMessage/DspMessage"));
    }

    [Fact]
    public void TutorialQuestionYesWalksOnAndNoEndsIt()
    {
        HostSession session = StartNewGame(tutorial: true);
        session.Execute("frame");
        Assert.False(Shown("PaneEventMessage/BtnNext"));
        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnYes");
        Assert.StartsWith("まず、", TextOf("PaneEventMessage/DspMessage"));
        Assert.False(Shown("PaneEventMessage/Question"));
        Assert.Equal(1, GameData.TutorialPhase);

        session = StartNewGame(tutorial: true);
        session.Execute("frame");
        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNo");
        Assert.Equal("いや大丈夫。もう慣れた事だ。", TextOf("PaneEventMessage/DspMessage"));
        Assert.Equal(GameData.GetManager().NameFull, TextOf("PaneEventMessage/DspName"));
        Assert.Equal(99, GameData.TutorialPhase);
    }

    [Fact]
    public void BackStepsToTheFormerMessageAnswersRunOnlyTheirActionAndTheChosenOptionIsKept()
    {
        var pane = new GameObject("PaneEventMessage").AddComponent<PaneEventMessageScript>();
        string ran = "";
        pane.MessageIndex = 0;
        pane.MessangerName = new[] { "A", "B" };
        pane.Messages = new[] { "one", "two" };
        pane.MessageBackEvent = () => ran += "back ";
        pane.MessageEndEvent = () => ran += "end ";
        pane.ShowMessage(true);
        pane.OnBtnNext();
        Assert.Equal("B", TextIn(pane, "DspName"));
        pane.OnBtnBack();
        Assert.Equal("one", TextIn(pane, "DspMessage"));
        pane.OnBtnBack();
        Assert.Equal("back ", ran);
        Assert.False(pane.gameObject.activeSelf);

        // A question ends the messages: its answer runs instead of the end event.
        pane.MessageIndex = 0;
        pane.ShowMessageQuestion("t", "q?", "YesNo", () => ran += "yes ", () => ran += "no ");
        Assert.True(ShownIn(pane, "Question/BtnYes") && ShownIn(pane, "Question/BtnNo"));
        pane.OnBtnNo();
        Assert.Equal("back no ", ran);

        // Options with their explanations; the chosen one is kept and the end event runs.
        pane.MessageIndex = 1;
        pane.OptionExplains = new[] { "x", "y" };
        pane.ShowSelectMessage(new[] { "a", "b" });
        Assert.False(ShownIn(pane, "BtnNext"));
        Assert.Equal("b", TextIn(pane, "Options/BtnOption1/Text"));
        Assert.Equal("y", TextIn(pane, "Options/BtnOption1/DspExplain"));
        pane.OnBtnOption(1);
        Assert.Equal(1, pane.GetSelectedOption());
        Assert.Equal("back no end ", ran);
        pane.ShowSelectMessage(new[] { "c" });
        Assert.Equal("", TextIn(pane, "Options/BtnOption0/DspExplain"));
        Assert.False(ShownIn(pane, "Options/BtnOption1"));
    }

    [Fact]
    public void ManagerEditorSpreadsExactlyTheBonusPoints()
    {
        var pane = new GameObject("PaneManager").AddComponent<PaneManagerScript>();
        var manager = new Manager { SkillFielder = 10, SkillBat = 10 };
        pane.ShowManagerEditor(manager, 2);
        Assert.Equal(PaneManagerScript.MODE.Editor, pane.Mode);
        pane.OnBtnMinus(2);
        pane.OnBtnPlus(2);
        pane.OnBtnPlus(2);
        pane.OnBtnPlus(0);
        Assert.Equal(12, manager.SkillBat);
        Assert.Equal(10, manager.SkillFielder);
        Assert.True(ShownIn(pane, "BtnOk"));

        pane.OnBtnMinus(2);
        Assert.Equal(11, manager.SkillBat);
        Assert.Equal("残りポイント 1", TextIn(pane, "DspRest"));
        pane.OnBtnOk();
        Assert.True(pane.gameObject.activeSelf);
        pane.OnBtnPlus(3);
        pane.OnBtnOk();
        Assert.Equal(1, manager.SkillRun);
        Assert.False(pane.gameObject.activeSelf);
    }
}
