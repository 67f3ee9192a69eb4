/// <summary>
/// Large-ground intra-squad game that keeps InnerGame's boosted GetTargetValue but replaces the
/// session. Long-hit gains come four times in six for average hitters and always for middle
/// hitters, while running gains come four in six for sluggers and always for everyone else. A
/// defence gain also adds 2 throwing power and 1 run speed. Wisdom divides the roll by 6, so it
/// passes more easily than with InnerGame's 4. Pitchers get a temporary inning count of 1 to 6 and
/// no pick-off check, and they pay baseEnergyDrain a second time.
/// </summary>
public class InnerGameLarge : InnerGame
{
    public InnerGameLarge()
    {
        name = "紅白戦（大）";
        level = 3;
        explain = "実戦練習です。広いグラウンドでのびのびやるので、脚力やパワーが上がります。指導者の能力も問われますが、選手が各自のセンスで気づく要素が大きいです。投手は野手の倍疲労します。";
        category = TrainingStrategy.Category.All;
        leaderSkill = TrainingStrategy.LeaderSkill.Batting;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 5;
        baseMotivateDrain = -13;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.InnerGameLarge; }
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
            player.PlayerRecord.CountHitTmp = 2;
            player.PlayerRecord.CountHomeRunTmp = UnityEngine.Random.Range(0, 2);
            GameUtil.CheckEscapeSlump(player, false);
        }

        //アーチ（仮の目標値：打撃センス仮技術x2以上の場合）
        if (longHitTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillLongHit) >= targetRate)
        {
            int gainOdds = 6;
            Player.BatterType type = player.GetBatterType();
            switch (type)
            {
                case Player.BatterType.Average:
                    gainOdds = 4;
                    break;
                case Player.BatterType.MiddleHitter:
                    gainOdds = 6;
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
            int gainOdds = 6;
            Player.BatterType type = player.GetBatterType();
            if (type == Player.BatterType.Slugger)
            {
                gainOdds = 4;
            }
            else if (type == Player.BatterType.MiddleHitter)
            {
                gainOdds = 6;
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
            player.ThrowPow += 2;
            player.RunSpeed += 1;
        }

        if (targetRate1 / 6 <= 40 - player.Wisdom)
        {
            player.Wisdom += 1;
        }

        //投手
        if (player.TrainingPosition == 1)
        {
            Pitcher pitcher = (Pitcher)player;
            int pitchTarget = GetTargetValue(player, player.SencePitch, manager.SkillBattery) - pitcher.SkillPitching * 2;
            int targetRate2 = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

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
                player.PlayerRecord.ThrowIningTmp = UnityEngine.Random.Range(1, 7);
                GameUtil.CheckEscapeSlump(player, false);
            }
            player.NowEnergy -= baseEnergyDrain;
        }

        //捕手
        if (player.TrainingPosition == 2)
        {
            Catcher catcher = (Catcher)player;
            int leadTarget = 30 + catcher.Idea + manager.SkillBattery - catcher.Lead * 2;
            int targetRate3 = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

            if (leadTarget * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(catcher.Lead) >= targetRate3)
            {
                catcher.Lead += GetUpWithMotivation(player);
            }
            if (targetRate3/6 <= 40 - player.Wisdom)
            {
                player.Wisdom += 1;
            }
        }
        this.ChangeConditionVelosity(player);
        player.NowEnergy -= baseEnergyDrain;
        AfterTraining(player, leader, log);
    }
}
