/// <summary>
/// 冬季練習（身体＋打撃強化）
/// </summary>
public class WinterBatting : TrainingStrategy
{
    public WinterBatting()
    {
        name = "身体＋打撃強化";
        level = 2;
        explain = "屋内練習場で身体を鍛えるとともにバットを振り込みます。監督の打撃指導力の影響を受けます。王様タイプの生徒向きです。";
        category = Category.Batting;
        leaderSkill = LeaderSkill.Batting;
        baseEnergyDrain = level * 10 + BASE_ENERGY_DRAIN;
        baseMotivateDrain = 8;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Special; }
    }

    /// <summary>
    /// 週に一度の冬季練習。筋力・体力が伸び、ミートと長打を同じ判定値で判定する（王様タイプは目標値＋20）
    /// </summary>
    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        player.Strength += 1;
        player.Toughness += 1;

        int target = GetTargetValue(player, player.SenceBatting, manager.SkillBat);
        if (player.Character == 0) //王様タイプ
        {
            target += 20;
        }
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        if ((target - player.SkillBat * 2) * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillBat) >= targetRate)
        {
            player.SkillBat += GetUpWithMotivation(player);
        }
        if ((target - player.SkillLongHit * 2) * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillLongHit) >= targetRate)
        {
            player.SkillLongHit += GetUpWithMotivation(player);
        }

        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
