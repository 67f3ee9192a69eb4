/// <summary>
/// 素振り
/// </summary>
public class Swing : TrainingStrategy
{
    public Swing()
    {
        name = "素振り";
        level = 1;
        explain = "バットを振り込み、長打力を上げます。場所を選ばずにできる基礎練習です。筋力も少し付きます。";
        category = Category.Batting;
        leaderSkill = LeaderSkill.Batting;
        // This drill costs 2 more energy than the base amount.
        baseEnergyDrain = BASE_ENERGY_DRAIN + 2;
        baseMotivateDrain = 3;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Swing; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // The chance falls by twice the current long-hit skill, so a high skill makes gains rare.
        int target = GetTargetValue(player, player.SenceBatting, manager.SkillBat) - player.SkillLongHit * 2;
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        // The roll ranges from 1 up to TARGET_BASE_MAX minus 1, and the leader compatibility and
        // skill-level rates multiply the target.
        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillLongHit) >= targetRate)
        {
            player.SkillLongHit += GetUpWithMotivation(player);
        }

        // The strength roll is made whether or not the long-hit roll passed.
        GrowExtraPhisical(player);
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }

    protected override void GrowExtraPhisical(Player player)
    {
        // Range(0, 5) is 0 on one outcome in five, so strength rises on about a fifth of the
        // sessions.
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            player.Strength += 1;
        }
    }
}
