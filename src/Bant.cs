/*
 * Runs one bunt practice session for a player: motivation moves by the fixed drain plus the leader
 * compatibility effect, and a random roll against a halved batting target may raise the bunt
 * skill. Energy and condition are then adjusted before AfterTraining records the result.
 */
using UnityEngine;

public class Bant : TrainingStrategy
{
    public Bant()
    {
        name = "バント";
        level = 2;
        explain = "バントの習熟スピードは他の打撃技術と同様、指導者の技術と本人のセンスの影響を受けますが、" +
            "上限が打撃センスの影響を受けないため、誰でも努力次第で高いレベルに達します。";
        category = TrainingStrategy.Category.Batting;
        leaderSkill = TrainingStrategy.LeaderSkill.Batting;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN;
        baseMotivateDrain = 2;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.Bant; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // Halving the batting target makes bunt gains harder to reach. Unlike the other drills, no
        // multiple of the current bunt skill is subtracted, so the target does not shrink as the
        // skill grows.
        int target = GetTargetValue(player, player.SenceBatting, manager.SkillBat) / 2;
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillBant) >= targetRate)
        {
            player.SkillBant += GetUpWithMotivation(player);
        }
        player.NowEnergy -= BASE_ENERGY_DRAIN;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
