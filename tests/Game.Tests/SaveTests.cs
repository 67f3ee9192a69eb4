/*
 * Plays through the training and title scenes with HostSession commands. It then wipes the game
 * and settings held in memory, so anything that comes back can only have been read from storage.
 * The helpers save to slot 1 from the system pane, pick a drill for training place 6, and sum a
 * player up as one string, so a loaded roster can be compared with the saved one. Plans are read
 * from GameData.TrainingPlans by day, then by place number, while scene paths use the array index,
 * which is one lower.
 */
using System.Collections.Generic;
using System.Linq;
using Training;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Saving and loading through the file pane, the settings, the time range and the trial limit.
/// </summary>
public class SaveTests : TestBase
{
    const string Rest = "Panel/ScrollRest";
    /// <summary>
    /// The sixth training place. Its array index 5 is one below the place number 6 that is passed
    /// to SetTrainingData and used in TrainingPlans.
    /// </summary>
    const string Place6 = "paneTrainPlaceRTfs[5]";

    static Transform Scene => GameObject.Find("TrainingScene").transform;

    /// <summary>A new run: the game and the settings in memory are gone, the files stay.</summary>
    static void Restart()
    {
        // Each value cleared here is one the tests later expect back, so finding it again shows it
        // was loaded.
        GameData.NowTurn = 0;
        GameData.SetSchool(null);
        GameData.SetMyPlayers(null);
        ConfigData.Instance.ToDafault();
        ConfigData.ScreenStatus.Clear();
    }

    static void SaveToSlot1(HostSession game)
    {
        game.Execute("click PaneSystem PaneSystemScript OnBtnSaveClicked");
        // The confirmation message is asserted, so a failed save stops the test at this point.
        Assert.Contains("PaneFile/TextMessage: 1番にセーブしました。", game.Execute("click PaneFile PaneFileScript OnBtnSlot 1"));
    }

    /// <summary>A player as shown and planned: id, name, a skill, energy, day plan, pitches.</summary>
    static string Signature(Player p) => p.Id + p.NameFull + p.SkillBat + "/" + p.NowEnergy + string.Join(",", p.TrainingDic) + string.Join(",", ((Pitcher)p).SpecialBallList.Select(b => b.Key.Name + b.Value));

    static void PickDrill(HostSession game, int index)
    {
        // Chooses the drill by dropdown index, then commits it to place 6 through SetTrainingData.
        game.Execute("select " + Place6 + "/SelectTraining " + index);
        game.Execute("click \"\" TrainingSceneScript SetTrainingData 6");
    }

    [Fact]
    public void SavedFromSystemPane_ContinuesFromTitleAsTheSameGame()
    {
        HostSession game = StartNewGame();
        PickDrill(game, 1);
        // Leader option 1 is the manager, as the load check on TrainingLeaders confirms.
        game.Execute("select " + Place6 + "/SelectLeader 1");
        game.Execute("click \"\" TrainingSceneScript SetLeaderData 6");
        game.Execute("drag " + Rest + "/Viewport/Content/RawPlayer(Clone)#0 " + Place6 + "/ScrollTrain");
        // Advancing and then closing the result pane leaves turn 1, week 1 day 2, which the title
        // later shows for slot 1.
        game.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        game.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose");
        SaveToSlot1(game);
        // Captured right after the save, so the comparison covers exactly what was written.
        List<string> players = GameData.GetMyPlayers().Select(Signature).ToList();
        TrainingStrategy.TrainingPlan plan = GameData.TrainingPlans[1][6].TrainingPlanEnum;

        Restart();
        HostSession title = StartTitle();
        Assert.Contains("paneFile/Slot1: 1: 1年目4月　第1週2日　東京", title.Execute("click \"\" StartSceneScript OnBtnLoadStart"));
        title.Execute("click paneFile PaneFileScript OnBtnSlot 1");

        Assert.Equal("TrainingScene", SceneManager.ActiveSceneName);
        Assert.Equal(1, GameData.NowTurn);
        Assert.Equal(players, GameData.GetMyPlayers().Select(Signature));
        // Each loaded pitch key must be the very object held in GetAllSpecialBalls, because
        // SpecialBallList is indexed with those objects, as in the result-pane test.
        Assert.All(GameData.GetMyPlayers().SelectMany(p => ((Pitcher)p).SpecialBallList.Keys), b => Assert.Same(GameData.GetAllSpecialBalls()[(int)b.SpecialBallEnum], b));
        Assert.Equal(plan, GameData.TrainingPlans[1][6].TrainingPlanEnum);
        Assert.Same(GameData.GetManager(), GameData.TrainingLeaders[1][6]);
        // The loaded players point back at the loaded school object itself.
        Assert.Same(GameData.GetMySchool(), GameData.GetMyPlayers()[0].SchoolBelong);
        Assert.Contains("Panel/DspSchoolName: " + GameData.GetMySchool().Name, title.Screen());
    }

    [Fact]
    public void LoadedPlan_FillsTheEditedDayOnly()
    {
        HostSession game = StartNewGame();
        // Day 2 is selected first, so the drill, the moved player and the save all concern day 2.
        game.Execute("click \"\" TrainingSceneScript OnSelectDay 2");
        PickDrill(game, 1);
        // The first row's player is taken before the drag, so its day plan can be checked after
        // the load.
        Player moved = Scene.Find(Rest + "/Viewport/Content").GetChild(0).GetComponent<DraggableRawPlayerTr>().Player;
        game.Execute("drag " + Rest + "/Viewport/Content/RawPlayer(Clone)#0 " + Place6 + "/ScrollTrain");
        SaveToSlot1(game);
        TrainingStrategy.TrainingPlan saved = GameData.TrainingPlans[2][6].TrainingPlanEnum;

        // day 2 emptied, day 3 planned otherwise
        game.Execute("click PaneFile PaneFileScript OnBtnClose");
        PickDrill(game, 0);
        game.Execute("drag " + Place6 + "/ScrollTrain/Viewport/Content/RawPlayer(Clone) " + Rest);
        game.Execute("click \"\" TrainingSceneScript OnSelectDay 3");
        PickDrill(game, 2);
        game.Execute("click \"\" TrainingSceneScript OnSelectDay 2");
        TrainingStrategy day3 = GameData.TrainingPlans[3][6];
        Assert.Null(GameData.TrainingPlans[2][6]);

        // The plan load opens the file pane with its own title. From slot 1 it fills only day 2,
        // the day selected when loading, and the checks run after switching to day 3.
        game.Execute("click \"\" TrainingSceneScript OnBtnLoadTraining");
        Assert.Contains("PaneFile/TextTitle: 練習予定のロード", game.Screen());
        game.Execute("click PaneFile PaneFileScript OnBtnSlot 1");
        game.Execute("click \"\" TrainingSceneScript OnSelectDay 3");

        Assert.Equal(saved, GameData.TrainingPlans[2][6].TrainingPlanEnum);
        Assert.Equal(6, moved.TrainingDic[2]);
        // The same TrainingStrategy object on day 3, and no day-3 entry for the moved player, show
        // that day 3 was left alone.
        Assert.Same(day3, GameData.TrainingPlans[3][6]);
        Assert.False(moved.TrainingDic.ContainsKey(3));
    }

    [Fact]
    public void AnotherSchoolsSave_IsRefusedForAPlanLoad()
    {
        HostSession game = StartNewGame();
        PickDrill(game, 1);
        SaveToSlot1(game);
        // Starts another game in the same session, so the slot-1 save now belongs to the earlier
        // school. OnBtnNo answers the opening question as in the pane tests.
        game.Execute("newgame 13 1302");
        game.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNo");

        game.Execute("click \"\" TrainingSceneScript OnBtnLoadTraining");
        // The load is refused with a message, and day 1 of place 6 stays without a plan.
        Assert.Contains("PaneFile/TextMessage: 他の学校や未来日のセーブデータは使えません。", game.Execute("click PaneFile PaneFileScript OnBtnSlot 1"));
        Assert.Null(GameData.TrainingPlans[1][6]);
    }

    [Fact]
    public void EmptySlot_LoadsNothingAndSaysSo()
    {
        HostSession title = StartTitle();
        title.Execute("click \"\" StartSceneScript OnBtnLoadStart");
        // Slot 3 is never saved in this test, so it is reported empty and the title scene stays
        // active.
        Assert.Contains("paneFile/TextMessage: 3番にはデータがありません。", title.Execute("click paneFile PaneFileScript OnBtnSlot 3"));
        Assert.Equal("StartScene", SceneManager.ActiveSceneName);
    }

    [Fact]
    public void SettingsAndTimeRange_AreFoundAtTheNextStart()
    {
        HostSession game = StartNewGame();
        game.Execute("click PaneSystem PaneSystemScript OnBtnConfigClicked");
        Assert.Contains("PaneConfig/TextMusic: BGM：ON　音量 50", game.Screen());
        // Each settings change returns the audio objects' new state. Volume 80 changes the BGM
        // source's volume, and turning sound off mutes the effects source.
        Assert.Contains("/audioBgm: sound Sounds/bgm_ブランチ・タイム volume 0.256", game.Execute("click PaneConfig PaneConfigScript OnChangeMusicVolume 80"));
        Assert.Contains("audioSe: sound - volume 0.64 muted", game.Execute("click PaneConfig PaneConfigScript OnToggleSound false"));
        game.Execute("click PaneConfig PaneConfigScript OnToggleAdvice false");
        // The time range is a dropdown in the training panel and is kept in
        // ConfigData.ScreenStatus, apart from ConfigData.Instance.
        game.Execute("select Panel/DropNextRange 2");
        game.Execute("click \"\" TrainingSceneScript OnDropNextRangeChanged");
        game.Execute("click PaneConfig PaneConfigScript OnBtnClose");

        // After Restart, a StartTitle alone brings the music, sound and advice settings back.
        Restart();
        StartTitle();
        Assert.Equal(80, ConfigData.Instance.MusicVolume);
        Assert.False(ConfigData.Instance.SoundOn || ConfigData.Instance.AdviceOn);

        // Restart also clears ScreenStatus, so the range 2 seen after a new game must have been
        // read back when the game started.
        Restart();
        Assert.Contains("Panel/DropNextRange: [次の予定まで]", StartNewGame().Screen());
        Assert.Equal(2, ConfigData.ScreenStatus[ConfigData.ScreenUIKey.TimeAddRange]);
    }

    [Fact]
    public void TrialLimit_OffersASaveOnTheLastDayThenStops()
    {
        HostSession game = StartNewGame();
        Assert.Equal("", new PropertyDao().LoadShareKey());
        // The limit is two years of 12 months of MAX_WEEK seven-day weeks, plus seven more turns.
        int limit = 12 * GameData.MAX_WEEK * 7 * 2 + 7;

        GameData.NowTurn = limit;
        // On the limit turn the advance asks whether to save one last time. Yes opens the save
        // pane, and saving leaves the turn where it is.
        Assert.Contains("最後にセーブしますか？", game.Execute("click \"\" TrainingSceneScript BtnNextClick 0"));
        Assert.Contains("PaneFile/TextTitle: セーブ", game.Execute("click modalPanel ModalPanel OnBtnYes"));
        SaveToSlot1(game);
        Assert.Equal(limit, GameData.NowTurn);

        GameData.NowTurn = limit + 1;
        // One turn past the limit the advance is refused with the end-of-trial message, and the
        // turn does not move.
        Assert.Contains("体験版でのプレイはここまでです。", game.Execute("click \"\" TrainingSceneScript BtnNextClick 0"));
        Assert.Equal(limit + 1, GameData.NowTurn);
    }

    [Fact]
    public void DraftNotice_FindsTheThirdYearsWhoLeftTheClubInSummer()
    {
        HostSession game = StartNewGame();
        GameData.NowTurn = 160; // the day before November week 3's Monday
        // A third-year with no captain role, so removing the player leaves the captain pair in
        // place and the advance is not refused.
        Player pro = GameData.GetMyPlayers().First(p => p.GetGrade(GameData.NowYear) == 3 && p.CaptainInt == 0);
        // With FuturePathEnum set to PRO_HIGH, this player is the one the draft notice is expected
        // to name.
        pro.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.PRO_HIGH;
        // as the summer retirement does: every player kept, the third-year off the roster
        new PlayerDao().SaveTmpMyAllPlayers(new PlayerDao().LoadTmpMyAllPlayers(), true);
        // Removing the player only from the in-memory roster leaves them in the saved full list,
        // which is where the notice has to find them.
        GameData.GetMyPlayers().Remove(pro);

        // Advancing reaches turn 161, Monday of November week 3. Closing the result pane brings up
        // the draft event, and the second Next shows the line naming the player.
        game.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        Assert.Contains("今日はドラフトですね。", game.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose"));
        game.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNext");
        Assert.Contains("PaneEventMessage/DspMessage: " + pro.NameFull + "君が", game.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNext"));
    }
}
