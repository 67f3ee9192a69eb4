/// <summary>
/// ティー打撃
/// </summary>
public class TeeBatting : TrainingStrategy
{
    public TeeBatting()
    {
        name = "ティー打撃";
        level = 1;
        explain = "置いたボールを打ち、ミートと長打の基礎を固めます。一定以上の効果は上がりません。";
        category = Category.Batting;
        leaderSkill = LeaderSkill.Batting;
        baseEnergyDrain = BASE_ENERGY_DRAIN + 2;
        baseMotivateDrain = 2;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.TeeBatting; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // ミートと長打は同じ判定値で、それぞれ自分の技術の2倍を引く
        int target = GetTargetValue(player, player.SenceBatting, manager.SkillBat);
        // One roll is shared by both skill checks. A player whose meet and long-hit skills are
        // equal therefore passes or fails both together.
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        // For example, target 40 and SkillBat 10 leave 20, which is then multiplied by the
        // compatibility and level rates.
        if ((target - player.SkillBat * 2) * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillBat) >= targetRate)
        {
            player.SkillBat += GetUpWithMotivation(player);
        }
        // The long-hit check reuses the same target and roll, subtracting only this skill's own
        // value.
        if ((target - player.SkillLongHit * 2) * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillLongHit) >= targetRate)
        {
            player.SkillLongHit += GetUpWithMotivation(player);
        }

        // Energy is taken once, however many of the checks passed.
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
