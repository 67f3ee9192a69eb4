/// <summary>
/// 冬季練習（他のクラブに参加）
/// </summary>
public class WinterClub : TrainingStrategy
{
    public WinterClub()
    {
        name = "他のクラブに参加";
        level = 2;
        explain = "他のクラブに参加させてもらい一緒に鍛えます。動きを分析する学者タイプの生徒向きです。";
        category = Category.Physical;
        leaderSkill = LeaderSkill.Character;
        baseEnergyDrain = level * 10 + BASE_ENERGY_DRAIN;
        // A lighter drain than the other winter menus shown, which use 8 or 10.
        baseMotivateDrain = 2;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Special; }
    }

    /// <summary>
    /// 週に一度の冬季練習。体力・走力・脚力は必ず、筋力は1/2で伸び、動きの分析で野球脳が上がる（学者タイプは上がりやすい）
    /// </summary>
    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        // Example: a leader effect of 4 against the drain of 2 leaves a net gain of 2.
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        player.Toughness += 1;
        player.RunSpeed += 1;
        player.LegPow += 1;
        // Range(0, 2) gives 0 or 1, so this is a half chance.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            player.Strength += 1;
        }
        int bonus = player.Character == 2 ? 10 : 0; //学者タイプ
        // The roll is 0 to 39. With Wisdom 10 and no bonus, the threshold is 30, so 31 of 40 rolls
        // succeed; Wisdom 0 always succeeds, and Character 2 adds 10.
        if (UnityEngine.Random.Range(0, 40) <= 40 - player.Wisdom + bonus)
        {
            player.Wisdom += 1;
        }

        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
