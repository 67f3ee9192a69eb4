/*
 * Simulates an intra-squad game that can train batting, long hitting, running, defence at the
 * training position and wisdom in one session, plus pitching or catching skills for those
 * positions. GetTargetValue is overridden so that players whose growing category matches get a
 * boosted target, while others get one of two random formulas. Successful batting or pitching
 * checks raise condition, set temporary record counts and call GameUtil.CheckEscapeSlump. Pitchers
 * pay an extra energy drain on top of the shared one.
 */
using UnityEngine;

public class InnerGame : TrainingStrategy
{
    public InnerGame()
    {
        name = "紅白戦";
        level = 3;
        explain = "実戦練習です。スランプ中の選手はこう言うところで調子を取り戻したりします。" +
            "指導者の能力も問われますが、選手が各自のセンスで気づく要素が大きいです。投手は野手の倍以上疲労します。";
        category = TrainingStrategy.Category.All;
        leaderSkill = TrainingStrategy.LeaderSkill.Batting;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 4;
        baseMotivateDrain = -10;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.InnerGame; }
    }

    protected override int GetTargetValue(Player player, int sence, int leaderskill)
    {
        // The boost applies only when the growing category is positive and equals this strategy's
        // category or All, compared by the enum values' hash codes.
        if (player.GrowingCategory > 0 && (player.GrowingCategory == category.GetHashCode() || player.GrowingCategory == Category.All.GetHashCode()))
        {
            // For example, sense 20 with leader skill 30 gives max(60, 60) = 60. With leader skill
            // 40 it gives 80, so the larger of boosted sense and leader skill sets the target.
            return Mathf.Max((sence + 10) * 2, leaderskill * 2);
        }

        // Without the boost, a coin flip picks either twice the sense or sense plus leader skill,
        // so the leader's skill counts only half the time.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            return sence * 2;
        }
        else
        {
            return sence + leaderskill;
        }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        //通常回路
        int batTarget = GetTargetValue(player, player.SenceBatting, manager.SkillBat) - player.SkillBat * 2;
        int longHitTarget = GetTargetValue(player, player.SenceBatting, manager.SkillBat) - player.SkillLongHit * 2;
        int runTarget = GetTargetValue(player, player.SenceRun, manager.SkillRun) - player.SkillRun * 2;
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

        //バット際（仮の目標値：打撃センス仮技術x2以上の場合）
        if (batTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillBat) >= targetRate)
        {
            player.SkillBat += GetUpWithMotivation(player);
            if (player.IsInSlump)
            {                 // スランプなら脱却
                player.Condition += 1;
            }
            else
            {
                // 好調ならより好調に
                player.Condition += 5;
            }
            // The temporary counts are set before the slump check runs, and the home-run count is
            // 0 or 1 because Range's upper bound is exclusive.
            player.PlayerRecord.CountHitTmp = 2;
            player.PlayerRecord.CountHomeRunTmp = UnityEngine.Random.Range(0, 2);
            GameUtil.CheckEscapeSlump(player, false);
        }

        //アーチ（仮の目標値：打撃センス仮技術x2以上の場合）
        if (longHitTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillLongHit) >= targetRate)
        {
            // After the long-hit check passes, a second Range(0,6) roll must fall below gainOdds.
            // Average hitters keep the gain two times in six, middle hitters four in six, and
            // every other type always.
            int gainOdds = 6;
            Player.BatterType type = player.GetBatterType();
            switch (type)
            {
                case Player.BatterType.Average:
                    gainOdds = 2;
                    break;
                case Player.BatterType.MiddleHitter:
                    gainOdds = 4;
                    break;
            }
            if (UnityEngine.Random.Range(0, 6) < gainOdds)
            {
                player.SkillLongHit += GetUpWithMotivation(player);
            }
        }

        //走塁技術（仮の目標値：走力仮技術x2以上の場合）
        if (runTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillRun) >= targetRate)
        {
            // Running gains are weighted the other way: sluggers keep them two times in six,
            // middle hitters four in six, and all others always.
            int gainOdds = 6;
            Player.BatterType type = player.GetBatterType();
            if (type == Player.BatterType.Slugger)
            {
                gainOdds = 2;
            }
            else if (type == Player.BatterType.MiddleHitter)
            {
                gainOdds = 4;
            }
            if (UnityEngine.Random.Range(0, 6) < gainOdds)
            {
                player.SkillRun += GetUpWithMotivation(player);
            }
        }

        //守備技術（仮の目標値：守備センス仮技術x2以上の場合）
        int target = GetTargetValue(player, player.SenceDefence, manager.SkillFielder) - player.TrainingPositionDefence * 2;
        int targetRate1 = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.TrainingPositionDefence) >= targetRate1)
        {
            player.TrainingPositionDefence += GetUpWithMotivation(player);
        }

        // Wisdom reuses the defence roll divided by 4, so a roll of 40 sets the bar at 10 and
        // passes for wisdom up to 30.
        if (targetRate1 / 4 <= 40 - player.Wisdom)
        {
            player.Wisdom += 1;
        }

        //投手
        if (player.TrainingPosition == 1)
        {
            Pitcher pitcher = (Pitcher)player;
            int pitchTarget = GetTargetValue(player, player.SencePitch, manager.SkillBattery) - pitcher.SkillPitching * 2;
            int targetRate2 = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

            // The pick-off target is built directly from sense and battery skill, so the
            // GetTargetValue boost and coin flip do not affect it. It is checked against the same
            // roll as pitching.
            int pickOffTarget = player.SencePitch + manager.SkillBattery - pitcher.SkillPickOff * 2;

            if (pitchTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(pitcher.SkillPitching) >= targetRate2)
            {
                pitcher.SkillPitching += GetUpWithMotivation(player);
                if (player.IsYips)
                {
                    player.Condition += 1;
                }
                else
                {
                    player.Condition += 5;
                }
                player.PlayerRecord.ThrowIningTmp = UnityEngine.Random.Range(1, 5);
                GameUtil.CheckEscapeSlump(player, false);
            }
            if (pickOffTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(pitcher.SkillPickOff) >= targetRate2)
            {
                pitcher.SkillPickOff += GetUpWithMotivation(player);
            }
            // This pitcher-only drain comes on top of the shared drain below, so pitchers lose
            // BASE_ENERGY_DRAIN + 5 more than fielders do.
            player.NowEnergy -= TrainingStrategy.BASE_ENERGY_DRAIN + 5;
        }

        //捕手
        if (player.TrainingPosition == 2)
        {
            Catcher catcher = (Catcher)player;
            // The lead target starts from a fixed 30. For example, idea 10 and battery skill 20
            // with lead 15 give 30 + 10 + 20 - 30 = 30.
            int leadTarget = 30 + catcher.Idea + manager.SkillBattery - catcher.Lead * 2;
            int targetRate3 = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

            if (leadTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(catcher.Lead) >= targetRate3)
            {
                catcher.Lead += GetUpWithMotivation(player);
            }
            if (targetRate3/4 <= 40 - player.Wisdom)
            {
                player.Wisdom += 1;
            }
        }
        // The condition change runs after all checks, whether or not any of them succeeded.
        this.ChangeConditionVelosity(player);

        player.NowEnergy -= TrainingStrategy.BASE_ENERGY_DRAIN + 4;
        AfterTraining(player, leader, log);
    }
}
