/*
 * Checks GameData's calendar, lottery, graduation and schedule rules, captain lookup, the fixed
 * tables, and GameCalculateUtil's field geometry and leader matching. Each test sets the shared
 * static state directly and asserts on what comes back. The calendar assertions fix the turn
 * layout: turn 0 is year 1 April week 1 day 1, a month is 21 turns of three seven-day weeks, and
 * turn 252 begins year 2.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameDataTests : TestBase
{
    [Fact]
    public void CalendarDaysAndWeeks()
    {
        // A fresh game starts at turn 0, and that turn is also reported as a year-end day.
        Assert.Equal("1年目4月　第1週1日", GameData.NowDateStr);
        Assert.True(GameData.IsYearEndDay());
        GameData.NowTurn = 7;
        // Turn 7 is April week 2 day 1, and it counts as the year's start day.
        Assert.True(GameData.IsYearStartDay());
        GameData.NowTurn = 10;
        // Turn 10 is week 2 day 4, so day 1 of the same week is turn 7.
        Assert.Equal(7, GameData.GetTurnFromDay(1));
        GameData.NowTurn = 198;
        // 198 is nine 21-turn months (189) plus 9, so it falls in January, week 2 (offsets 7-13),
        // day 3.
        Assert.Equal("1年目1月　第2週3日", GameData.NowDateStr);
        GameData.NowTurn = 252;
        // 252 = 12 × 21, the first turn of year 2. NowWeekStr leaves out the day, and the turn is
        // a year-end day again, like turn 0.
        Assert.Equal("2年目4月　第1週", GameData.NowWeekStr);
        Assert.True(GameData.IsYearEndDay());
        Assert.False(GameData.IsYearStartDay());
    }

    [Fact]
    public void LotteryAndGraduationDaysFollowTheEntries()
    {
        // June starts at turn 42 and September at 105, so 49 and 112 are each week 2 day 1 of
        // their month. Turn 77 is July (63) plus 14, week 3 day 1.
        School school = GameData.GetMySchool();
        Assert.Equal(1, GameData.GetLotteryTournamentType(49));    // June, week 2 of 2
        Assert.Equal(1, GameData.GetLotteryTournamentType(112));   // September
        Assert.Equal(0, GameData.GetLotteryTournamentType(77));    // July week 3, not entered
        // After entering the final and the local final, turn 77 gives type 2. October week 3 day 1
        // (126 + 14 = 140) gives type 3, and February week 3 day 1 (210 + 14 = 224) gives type 4.
        school.IsEntryFinal = true;
        school.IsEntryLocalFinal = true;
        Assert.Equal(2, GameData.GetLotteryTournamentType(77));
        Assert.Equal(3, GameData.GetLotteryTournamentType(140));
        Assert.Equal(4, GameData.GetLotteryTournamentType(224));

        GameData.NowTurn = 30;
        // From May (turn 30) the next draw is June's at 49. From turn 60, later in June, the last
        // draw was still 49.
        Assert.Equal(49, GameData.GetLotteryTurn());
        GameData.NowTurn = 0;                                     // April: the June draw is ahead
        Assert.Equal(49, GameData.GetLotteryTurn());
        GameData.NowTurn = 60;
        Assert.Equal(49, GameData.GetLastLotteryTurn());

        GameData.NowTurn = 63;                                    // July
        Assert.False(GameData.IsGraduateDay());                  // entered for the final
        // Turn 63 is July week 1 day 1. With the final entry cleared it counts as a graduation
        // day, as does 105 in September, until IsGraduated is set.
        school.IsEntryFinal = false;
        Assert.True(GameData.IsGraduateDay());
        GameData.NowTurn = 105;                                   // September week 1 day 1
        Assert.True(GameData.IsGraduateDay());
        school.IsGraduated = true;
        Assert.False(GameData.IsGraduateDay());
    }

    [Fact]
    public void SchedulesByWeek()
    {
        // The games on turns 13 and 20 fall in April weeks 2 and 3, and the one on 28 falls in May
        // week 1. Only the game at 20 is a tournament round.
        GameData.GameScheduleList.Add(new GameSchedule { Turn = 13 });
        GameData.GameScheduleList.Add(new GameSchedule { Turn = 20, TournamentRound = 1 });
        GameData.GameScheduleList.Add(new GameSchedule { Turn = 28 });

        // The week checks take a turn. Turn 9 lies in week 7-13, which holds the game at 13, and
        // the following week 14-20 holds the round at 20. Week 21-27 holds no game.
        Assert.True(GameData.ExistGameScheduleWeek(9));
        Assert.False(GameData.ExistGameScheduleWeek(21));
        Assert.True(GameData.ExistGameScheduleNextWeek(9));
        Assert.True(GameData.IsGameDay(13));
        GameData.NowTurn = 21;
        Assert.True(GameData.IsTournamentNow());                  // the day after still counts
        GameData.NowTurn = 22;
        Assert.False(GameData.IsTournamentNow());
        // This is false at turn 22 even though the list still holds the round at turn 20.
        Assert.False(GameData.HasTournamentSchedule());

        // Deleting by the month of turn 9 removes both April games (13 and 20) and returns true. A
        // second April delete finds nothing and returns false.
        Assert.True(GameData.DeleteGameScheduleMonth(9));
        Assert.Equal(new[] { 28 }, GameData.GameScheduleList.ConvertAll(s => s.Turn));
        Assert.False(GameData.DeleteGameScheduleMonth(0));
    }

    [Fact]
    public void CaptainsAndTheManagerMadeFromOne()
    {
        // CaptainInt is 1 for the captain and 2 for the vice-captain, as GetCaptain and
        // GetSubCaptain show. A default player keeps 0.
        var captain = new Pitcher { CaptainInt = 1, SkillBat = 20, SkillRun = 50, SkillPitching = 10, SkillCacth = 30, SkillOutField = 36 };
        var vice = new Pitcher { CaptainInt = 2 };
        GameData.SetMyPlayers(new List<Player> { new Pitcher(), vice });
        // The check returns 1 while only the vice-captain is present and 3 once the captain is
        // added too.
        Assert.Equal(1, GameData.CheckExistCaptain());
        Assert.True(GameData.ExistSubCaptain());
        Assert.False(GameData.ExistCaptain());
        GameData.GetMyPlayers().Add(captain);
        Assert.Equal(3, GameData.CheckExistCaptain());
        Assert.True(GameData.ExistCaptains());
        Assert.Same(captain, GameData.GetCaptain());
        Assert.Same(vice, GameData.GetSubCaptain());

        Manager manager = Manager.CreateManager(captain);
        Assert.Equal(24, manager.SkillBat);      // 20 + 24% of the way to 40
        Assert.Equal(47, manager.SkillRun);      // above 40 it drops
        Assert.Equal(32, manager.SkillBattery);  // the better of pitching and catching
        Assert.Equal(36, manager.SkillFielder);
    }

    [Fact]
    public void TablesOfBallsItemsAndSupportManagers()
    {
        Dictionary<int, SpecialBall> balls = GameData.GetAllSpecialBalls();
        // The table holds 21 balls keyed by the int value of BallEnum.
        Assert.Equal(21, balls.Count);
        SpecialBall slider = balls[(int)SpecialBall.BallEnum.Slider];
        Assert.Equal("スライダー", slider.Name);
        Assert.Equal(SpecialBall.Category.Slider, slider.CategoryEnum);

        Assert.Equal("ピッチングマシン", Item.CreateItem(4).Name);
        Assert.Equal("その他", Item.CreateItem(9).Name);

        SupportManager may = GameData.CreateSupportManager(1);
        Assert.Equal("柏崎メイ", may.NameFull);
        // Support manager 4 has no first name set, so NameFirst is null.
        Assert.Null(GameData.CreateSupportManager(4).NameFirst);
    }

    [Fact]
    public void FieldLocationsAndLeaderMatching()
    {
        Assert.Equal(new Vector2(42.4f, 42.4f), GameCalculateUtil.GetBaseLocation(2));
        Assert.Equal(Vector2.zero, GameCalculateUtil.GetBaseLocation(4));
        Assert.Equal(new Vector2(50f, 50f), GameCalculateUtil.GetPositionLocation(10));
        Vector2 ball = GameCalculateUtil.GetBallLocation(11, 10);
        // Floats are compared to two decimal places, because a computed float like 17.07 is not
        // represented exactly.
        Assert.Equal(17.07f, ball.x, 2);
        Assert.Equal(17.07f, ball.y, 2);

        // With the manager's Character at 0, players with Character 0, 1, 2 and 3 score 1, -2, -1
        // and 2. The result is a signed match score, not an equal-or-not test.
        var manager = new Manager { Character = 0 };
        Assert.Equal(1, GameCalculateUtil.GetLeadMatching(manager, new Pitcher { Character = 0 }));
        Assert.Equal(2, GameCalculateUtil.GetLeadMatching(manager, new Pitcher { Character = 3 }));
        Assert.Equal(-2, GameCalculateUtil.GetLeadMatching(manager, new Pitcher { Character = 1 }));
        Assert.Equal(-1, GameCalculateUtil.GetLeadMatching(manager, new Pitcher { Character = 2 }));
    }
}
