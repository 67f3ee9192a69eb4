/*
 * One random roll decides the outcome, and the path depends on the player's TrainingPosition. At
 * position 1, a passing roll draws a ball from a gacha built from the arm angle. The ball is
 * learned at accuracy 1 if new, or raised by one up to 3 if already known. At any other position,
 * a passing roll raises Eye by one, up to 3. Unlike the other drills, this check leaves out the
 * level rate.
 */
using System.Collections.Generic;

/// <summary>
/// 個別技能獲得用練習
/// </summary>
public class SpecialSkillTraining : TrainingStrategy
{
    public SpecialSkillTraining()
    {
        name = "個別技能";
        level = 3;
        explain = "監督が一人一人に付いて技能を授けます。投手は腕の角度に合う球種を覚えるか精度を上げ、野手は選球眼を磨きます。";
        category = Category.All;
        leaderSkill = LeaderSkill.Battery;
        baseEnergyDrain = BASE_ENERGY_DRAIN + 10;
        baseMotivateDrain = 0;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Special; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // The cast happens before the position check, so even a fielder must be a Pitcher
        // instance.
        Pitcher pitcher = (Pitcher)player;
        // This one roll serves both the pitching check and the fielding check.
        int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        if (pitcher.TrainingPosition == 1)
        {
            if (GetTargetValue(player, player.SencePitch, manager.SkillBattery) * GetLeadCompatiProbabRate(manager, player) >= rndValue)
            {
                List<SpecialBall> gacha = DataCreater.CreateSpecialBallGacha(pitcher.ArmAngleEnum);
                // The ball is picked uniformly by index from the gacha list.
                SpecialBall ball = gacha[UnityEngine.Random.Range(0, gacha.Count)];
                if (!pitcher.SpecialBallList.ContainsKey(ball))
                {
                    // 覚えたての球は精度1
                    pitcher.SpecialBallList.Add(ball, 1);
                    log.AddLog(player, "「" + ball.Name + "を覚えた…使えそうだ…！」\n");
                    log.IsGetNewBall = true;
                }
                else if (pitcher.SpecialBallList[ball] < 3)
                {
                    // A ball already at accuracy 3 is left unchanged and nothing is logged.
                    pitcher.SpecialBallList[ball] += 1;
                    log.AddLog(player, "「" + ball.Name + "の精度が上がった！」\n");
                }
            }
        }
        else if (GetTargetValue(player, player.SenceBatting, manager.SkillBat) * GetLeadCompatiProbabRate(manager, player) >= rndValue && player.Eye < 3)
        {
            // The Eye skill is set to one more than its current value. The Eye < 3 check caps it
            // at 3.
            player.SpecialSkills[Player.Skill.Eye] = player.Eye + 1;
            log.AddLog(player, "「" + GameDictionalies.GetSkillStr(Player.Skill.Eye) + "が良くなった気がする」\n");
        }

        // Since the motivation drain is 0, only the leader compatibility effect changes
        // motivation. This drill also skips CenterCondition.
        player.NowEnergy -= baseEnergyDrain;

        AfterTraining(player, leader, log);
    }
}
