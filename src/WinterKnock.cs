/// <summary>
/// 冬季練習（身体＋守備強化）
/// </summary>
public class WinterKnock : TrainingStrategy
{
    public WinterKnock()
    {
        name = "身体＋守備強化";
        level = 2;
        explain = "身体も鍛えますが外で守備練習もします。監督の守備指導力の影響を受けます。職人タイプの生徒向きです。";
        category = Category.Fielding;
        leaderSkill = LeaderSkill.Fielding;
        baseEnergyDrain = level * 10 + BASE_ENERGY_DRAIN;
        baseMotivateDrain = 8;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Special; }
    }

    /// <summary>
    /// 週に一度の冬季練習。体力は必ず、走力・肩は1/2で伸び、練習中の守備位置の守備力を判定する（職人タイプは目標値＋20）
    /// </summary>
    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        player.Toughness += 1;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            player.RunSpeed += 1;
        }
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            player.ThrowPow += 1;
        }

        // A higher current position defence lowers the target: sence 30 and fielding skill 15 with
        // defence 16 give 45 - 32 = 13, before the Character 3 bonus.
        int target = GetTargetValue(player, player.SenceDefence, manager.SkillFielder) - player.TrainingPositionDefence * 2;
        if (player.Character == 3) //職人タイプ
        {
            target += 20;
        }
        // Rolls 1 to 99.
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        // Example: target 33, a compatibility rate of 1.0 and defence 16 (the level 2 peak, rate
        // 1.5) give 49.5, so rolls of 1 to 49 succeed.
        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.TrainingPositionDefence) >= targetRate)
        {
            // Motivation was already changed above, so this week's drain and leader effect decide
            // whether the gain is 1, 2 or 3.
            player.TrainingPositionDefence += GetUpWithMotivation(player);
        }

        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
