/*
 * Tests the school-list request, the practice-game checks, training-place costs and tournament
 * building against static game state. Some tests start a new game as school 1301 in state 13
 * through a host session. They click UI handlers by object path, then read back GameData and the
 * screen text. The tournament tests set the school and turn directly, build a table with one of
 * TournamentManager's Create methods and pass it to TournamentToSchedule. RoundNames then walks
 * that schedule to collect round labels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Schools, places, the practice-game request and the tournaments.
/// </summary>
public class SchoolTests : TestBase
{
    /// <summary>
    /// The scroll content holds one RawSchool(Clone) row per requested school, addressed by
    /// "#index", so row i shows RequestedSchools[i].
    /// </summary>
    const string Content = "PaneSchoolList/ScrollView/Viewport/Content";

    static Transform Scene => Engine.SceneRoot.transform;

    [Fact]
    public void RequestGame_SchoolPickedAndYes_BooksGameNextWeekend()
    {
        HostSession session = StartNewGame();
        // The request button fills GameData.RequestedSchools and the list pane before any school
        // is picked.
        session.Execute("click \"\" TrainingSceneScript OnBtnRequestGame");

        List<School> listed = GameData.RequestedSchools;
        Assert.NotEmpty(listed);
        // Our own school, 1301, is never offered as an opponent.
        Assert.DoesNotContain(listed, s => s.Id == 1301);
        // The list is a proper subset: at least one school of state 13 other than ours is left
        // out.
        Assert.True(listed.Count < new SchoolDao().LoadSchools(13).Count - 1);
        Assert.Equal(listed.Count, Scene.Find(Content).childCount);

        // Picks a school at most three Popular above ours, because CheckGameEnable refuses a gap
        // of four, as a later test shows.
        int row = listed.FindIndex(s => s.Popular <= GameData.GetMySchool().Popular + 3);
        session.Execute("click " + Content + "/RawSchool(Clone)#" + row + " RawSchoolScript OnClick");
        // Advice panes may come before the confirmation, so the loop clicks Next until the
        // question shows; the bound of four keeps it from running forever.
        for (int i = 0; i < 4 && !session.Screen().Contains("練習試合を申し込みますか？"); i++)
            session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNext"); // the first-time advice
        Assert.Contains("練習試合を申し込みますか？", session.Screen());
        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnYes");

        // Single also proves that the schedule was empty before the booking.
        GameSchedule game = Assert.Single(GameData.GameScheduleList);
        Assert.Equal(listed[row].Id, game.OtherTeamId);
        // 13 = 7 × 1 + 6, the seventh day of the second week, when turns run from 0 with seven per
        // week.
        Assert.Equal(13, game.Turn); // next week's Sunday, from turn 0
        Assert.False(game.IsTournament);
        // This yearly practice-game counter is the one the refusal test caps at ten.
        Assert.Equal(1, GameData.GetMySchool().CountYearTrainGame);
        Assert.Contains("来週末、" + listed[row].Name + "さんとの練習試合が決定しました。", session.Screen());
    }

    [Fact]
    public void LotteryDay_BuildsTableSchedulesOurGamesAndShowsTournamentButton()
    {
        HostSession session = StartNewGame();
        // One day's advance takes the turn to 49, the lottery turn.
        GameData.NowTurn = 48; // June week 1, Sunday; the lottery is on Monday of week 2
        Assert.False(Scene.Find("Top/Tournament").gameObject.activeSelf);

        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        // After a day's advance a training result pane must be closed before the event messages
        // can be clicked through.
        session.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose");
        for (int i = 0; i < 5 && !Scene.Find("Top/Tournament").gameObject.activeSelf; i++)
            session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNext");

        Assert.Equal(49, GameData.NowTurn);
        Assert.False(TournamentManager.IsCreatingTournament);
        // Entries whose School is null are empty slots, so only the 20 real entrants of round one
        // are counted.
        Assert.Equal(20, TournamentManager.TournamentTable[0].Count(e => e.School != null));
        // Five rounds for 20 schools means one scheduled tournament game per round for our school.
        Assert.Equal(5, GameData.GameScheduleList.Count(g => g.IsTournament));
        // 59 − 49 = 10 turns between the lottery and our first game.
        Assert.Equal(59, GameData.GameScheduleList.Min(g => g.Turn)); // ten days after the lottery
        Assert.True(Scene.Find("Top/Tournament").gameObject.activeSelf);
        Assert.False(Scene.Find("Top/Match").gameObject.activeSelf);
        Assert.Contains("組み合わせが決まりました！", session.Screen());
    }

    [Fact]
    public void RequestGame_IsRefusedNearLotteryInLateNovemberInWinterAfterTenGamesWithoutNineOrWhenBooked()
    {
        HostSession session = StartNewGame();
        // Each case is a setup and the message expected from it. All cases share one session, so
        // state carries over: case four sets turn 7 for the rest, case five lowers the count to 9
        // and injures everyone past the first eight, and case six heals them and books turn 20.
        // That is the last day of next week when the turn is 7.
        var cases = new (System.Action set, string message)[]
        {
            (() => GameData.NowTurn = 45, "大会が近いので"),            // June week 1, the lottery on turn 49
            (() => GameData.NowTurn = 161, "冬が近いので"),             // November week 3
            (() => GameData.NowTurn = 168, "冬場は練習試合できません"), // December
            (() => { GameData.NowTurn = 7; GameData.GetMySchool().CountYearTrainGame = 10; }, "年間１０試合を超えて"),
            (() => { GameData.GetMySchool().CountYearTrainGame = 9; GameData.GetMyPlayers().Skip(8).ToList().ForEach(p => p.IsInjury = true); }, "メンバーが足りず"),
            (() => { GameData.GetMyPlayers().ForEach(p => p.IsInjury = false); GameData.GameScheduleList.Add(new GameSchedule { Turn = 20 }); }, "来週は既に予定が入っています"),
        };
        foreach (var (set, message) in cases)
        {
            set();
            session.Execute("click \"\" TrainingSceneScript OnBtnRequestGame");
            Assert.Contains(message, session.Screen());
            // A refusal never opens the school list pane.
            Assert.False(Scene.Find("PaneSchoolList").gameObject.activeSelf);
        }
    }

    [Fact]
    public void CheckGameEnable_RefusesLevelGapAndNoGroundElseOffersTheirsOrOurs()
    {
        HostSession session = StartNewGame();
        // CheckGameEnable is called on the pane directly, with no list row clicked.
        var pane = Scene.Find("PaneSchoolList").GetComponent<PaneSchoolListScript>();
        School mine = GameData.GetMySchool();
        School other = new SchoolDao().LoadSchool(1302);

        // A Popular gap of four is refused; the next case shows that three is allowed.
        other.Popular = mine.Popular + 4;
        pane.CheckGameEnable(other);
        Assert.Contains("レベル差がありすぎる", session.Screen());

        other.Popular = mine.Popular + 3;
        other.IsProduceGround = true;
        pane.CheckGameEnable(other);
        // When the other school provides the ground, the cost shown is 6.
        Assert.Contains("グラウンドを提供してくれるそうです。（コスト：6）", session.Screen());

        other.IsProduceGround = false;
        // Clearing our items leaves us no ground, so the request is refused; after item 2 is
        // added, the offer to use our ground costs 10.
        mine.ItemList.Clear();
        pane.CheckGameEnable(other);
        Assert.Contains("我が校にはグラウンドがありません", session.Screen());

        mine.ItemList.Add(Item.CreateItem(2));
        pane.CheckGameEnable(other);
        Assert.Contains("我が校のグラウンドを使いたいそうです。（コスト：10）", session.Screen());
    }

    [Fact]
    public void Places_CostAsShownAndSumIntoTheWeek()
    {
        StartNewGame();
        // The expected costs of places 1 to 6, read from the dspCost text under
        // paneTrainPlaceRTfs[place − 1].
        int[] costs = { 10, 8, 7, 5, 3, 0 };
        for (int place = 1; place <= 6; place++)
        {
            Assert.Equal(costs[place - 1].ToString(), Scene.Find("paneTrainPlaceRTfs[" + (place - 1) + "]/dspCost").GetComponent<UnityEngine.UI.Text>().text);
        }
        // a normal week (day 1 is being edited, still empty): the ground six days, the club room three
        for (int day = 2; day <= 7; day++)
            GameData.TrainingPlans[day][2] = new Knock();
        for (int day = 2; day <= 4; day++)
            GameData.TrainingPlans[day][5] = new Meeting();
        var scene = Scene.GetComponent<TrainingSceneScript>();
        // 57 = 6 days × 8 for place 2 + 3 days × 3 for place 5, and the empty day 1 adds nothing.
        Assert.Equal(57, scene.GetTotalCost());
    }

    [Fact]
    public void LocalTournament_RoundsAndRoundNames_SeededOneGameLess()
    {
        // No session runs here; the school and turn are set straight into GameData.
        GameData.SetSchool(new SchoolDao().LoadSchool(1301));
        GameData.NowTurn = 49; // the June lottery
        // Five rounds hold 20 entrants, since 16 < 20 ≤ 32; a seeded build needs one round fewer.
        Assert.Equal(5, TournamentManager.GetMaxRound(13, false)); // 20 schools
        Assert.Equal(4, TournamentManager.GetMaxRound(13, true));

        // The flag is set before building, and TournamentToSchedule clears it, as the next
        // assertion checks.
        TournamentManager.IsCreatingTournament = true;
        TournamentManager.CreateTournamentLocal(13, false);
        TournamentManager.TournamentToSchedule(GameData.GameScheduleList, true, 1);
        Assert.False(TournamentManager.IsCreatingTournament);
        Assert.Equal("東京地区予選", GameData.GetNowTournamentStr());
        Assert.Equal(new[] { "1回戦", "2回戦", "準々決勝", "準決勝", "決勝" }, RoundNames());
        Assert.NotEqual(0, GameData.GameScheduleList[0].OtherTeamId);

        GameData.GameScheduleList.Clear();
        // With Popular set to 8, the seeded build places our school straight into the second
        // round, as the bye assertion shows.
        GameData.GetMySchool().Popular = 8;
        TournamentManager.CreateTournamentLocal(13, true);
        TournamentManager.TournamentToSchedule(GameData.GameScheduleList, true, 1);
        Assert.Equal(new[] { "1回戦", "準々決勝", "準決勝", "決勝" }, RoundNames());
        Assert.Contains(TournamentManager.TournamentTable[1], e => e.School == GameData.GetMySchool()); // a bye
    }

    [Fact]
    public void KoshienAndAreaTournaments_RoundsAndNames()
    {
        GameData.SetSchool(new SchoolDao().LoadSchool(1301));
        GameData.GetMySchool().IsEntryFinal = true;
        GameData.NowTurn = 77; // July week 3: the summer Koshien lottery
        // 47 entrants need six rounds, since 32 < 47 ≤ 64, so six games are scheduled.
        TournamentManager.CreateTournamentFinal(13, 6);
        TournamentManager.TournamentToSchedule(GameData.GameScheduleList, true, 1);
        Assert.Equal(47, TournamentManager.TournamentTable[0].Count(e => e.School != null));
        Assert.Equal(6, GameData.GameScheduleList.Count);
        Assert.Equal("決勝", RoundNames().Last());
        // RoundNames has left NowTurn on the last game's turn, so this reads the tournament name
        // at that turn.
        Assert.Equal("夏の甲子園", GameData.GetNowTournamentStr());

        GameData.GameScheduleList.Clear();
        GameData.GetMySchool().IsEntryFinal = false;
        GameData.GetMySchool().IsEntryLocalFinal = true;
        GameData.NowTurn = 140; // October week 3: the area lottery
        TournamentManager.CreateTournamentLocalFinal(13);
        TournamentManager.TournamentToSchedule(GameData.GameScheduleList, true, 1);
        // Three round names show that the area table starts at eight slots.
        Assert.Equal(new[] { "準々決勝", "準決勝", "決勝" }, RoundNames());
        // Every entry of the area tournament belongs to area 3.
        Assert.All(TournamentManager.TournamentTable[0], e => Assert.Equal(3, GameDictionalies.GetArea(e.School.StateId)));
        Assert.Equal("関東大会", GameData.GetNowTournamentStr());
    }

    [Fact]
    public void OtherGames_AdvanceOneRoundByStrength_UntilTheChampion()
    {
        GameData.SetSchool(new SchoolDao().LoadSchool(1301));
        GameData.NowTurn = 49;
        // No schedule is built, so our first-round game is never played.
        TournamentManager.CreateTournamentLocal(13, false);
        var table = TournamentManager.TournamentTable;
        for (int round = 1; round <= 5; round++)
        {
            Assert.False(TournamentManager.IsTournamentEnd);
            // Each call decides one more round: winner i of table[round] comes from entries 2i and
            // 2i+1 of the round before.
            TournamentManager.DoOtherGames();
            for (int i = 0; i < table[round].Count; i++)
                Assert.Contains(table[round][i].School, new[] { table[round - 1][2 * i].School, table[round - 1][2 * i + 1].School });
            if (round < 5)
                Assert.Contains(table[round + 1], e => e.School == null);
        }
        Assert.True(TournamentManager.IsTournamentEnd);
        // our school, with no game scheduled, lost its first game by default
        Assert.DoesNotContain(table[1], e => e.School == GameData.GetMySchool());
    }

    /// <summary>
    /// Sets NowTurn to each scheduled game's turn in order and asks for that turn's round text.
    /// This leaves NowTurn on the last game's turn.
    /// </summary>
    static List<string> RoundNames()
    {
        var names = new List<string>();
        foreach (GameSchedule game in GameData.GameScheduleList.OrderBy(g => g.Turn))
        {
            GameData.NowTurn = game.Turn;
            names.Add(GameData.GetTournamentRoundText());
        }
        return names;
    }
}
