/*
 * Runs a catch-ball session for throwing, fielding basics and pitching. Throwing power always
 * rises, with a second point half the time. Infield and outfield basics are checked against one
 * shared roll. Pitching skill grows in full for players training at position 1, who can also gain
 * pick-off skill, and by half for all other players.
 */
using UnityEngine;

public class CatchBall : TrainingStrategy
{
    public CatchBall()
    {
        name = "キャッチボール";
        level = 1;
        explain = "投球や守備の基礎中の基礎です。\n特に投手候補には丁寧にさせるべきでしょう。\n";
        explain += "リーダーは守備技術の向上には守備技術、投手力の向上にはバッテリー技術を使います。";
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 3;
        baseMotivateDrain = -1;
        category = TrainingStrategy.Category.Throwing;
        leaderSkill = TrainingStrategy.LeaderSkill.Fielding;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.CatchBall; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);
        player.ThrowPow += 1;
        if(UnityEngine.Random.Range(0,2) == 0)
        {
            player.ThrowPow += 1;
        }

        // The target drops by twice the current infield skill. A target value of 50 with infield
        // skill 20 leaves 10, and at 25 or more nothing is left, so no gain is possible while the
        // rates are positive.
        int target = GetTargetValue(player, player.SenceDefence, manager.SkillFielder) - player.SkillInField * 2;
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillInField) >= targetRate)
        {
            player.SkillInField += GetUpWithMotivation(player);
        }

        // The same target and roll are reused, but the product must reach 1.5 times the roll. With
        // positive rates an outfield gain is therefore rarer and only comes in a session where the
        // infield check also passed.
        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillInField) >= targetRate*3/2)
        {
            player.SkillOutField += GetUpWithMotivation(player);
        }

        Pitcher pitcher = (Pitcher)player;

        // A new roll is drawn for the pitching checks; the pick-off check below draws its own
        // roll.
        target = GetTargetValue(player, player.SencePitch, manager.SkillBattery) - pitcher.SkillPitching * 2;
        targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        if (pitcher.TrainingPosition == 1)
        {
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(pitcher.SkillPitching) >= targetRate)
            {
                pitcher.SkillPitching += GetUpWithMotivation(player);
            }

            // Pick-off only trains while it is below 13, so a gain taken at 12 can still carry it
            // past 13.
            if (pitcher.SkillPickOff < 13)
            {
                target = GetTargetValue(player, player.SencePitch, manager.SkillBattery) - pitcher.SkillPickOff * 2;
                int targetRate1 = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

                if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(pitcher.SkillPickOff) >= targetRate1)
                {
                    pitcher.SkillPickOff += GetUpWithMotivation(player);
                }
            }
        }
        else if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(pitcher.SkillPitching) >= targetRate)
        {
            // Non-pitchers pass the same check but keep half the gain, and integer division drops
            // the remainder, so a gain of 1 adds nothing.
            pitcher.SkillPitching += GetUpWithMotivation(player)/2;
        }
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
