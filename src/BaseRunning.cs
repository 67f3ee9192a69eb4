/*
 * Runs one base-running session. Run speed, leg power and toughness rise by fixed steps, and run
 * speed may rise once more on a coin flip. The running skill can grow when a random roll is no
 * higher than a target scaled by leader compatibility and skill level. Energy, condition and the
 * log are then updated.
 */
using UnityEngine;

public class BaseRunning : TrainingStrategy
{
    public BaseRunning()
    {
        name = "ベースランニング";
        level = 2;
        explain = "走力と走塁技術を上げます。";
        category = TrainingStrategy.Category.Physical;
        leaderSkill = TrainingStrategy.LeaderSkill.Running;
        baseEnergyDrain = level * 5 + TrainingStrategy.BASE_ENERGY_DRAIN;
        baseMotivateDrain = 8;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.BaseRunning; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);
        player.RunSpeed += 1;
        player.LegPow += 1;
        // Range(0,2) returns 0 or 1, so the extra point comes half the time, and only while run
        // speed is at most (level+1)*30, which is 90 at level 2.
        if(UnityEngine.Random.Range(0,2) == 0 && player.RunSpeed <= (level+1)*30)
        {
            player.RunSpeed += 1;
        }
        player.Toughness += 1;

        //走塁技術（仮の目標値：走力仮技術x2以上の場合）
        int target = GetTargetValue(player, player.SenceRun, manager.SkillRun) - player.SkillRun * 2;
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillRun) >= targetRate)
        {
            player.SkillRun += GetUpWithMotivation(player);
        }
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
