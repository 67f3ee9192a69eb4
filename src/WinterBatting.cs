/// <summary>
/// 冬季練習（身体＋打撃強化）
/// </summary>
public class WinterBatting : TeeBatting
{
    public WinterBatting()
    {
        name = "身体＋打撃強化";
        level = 2;
        explain = "屋内練習場で身体を鍛えるとともにバットを振り込みます。監督の打撃指導力の影響を受けます。王様タイプの生徒向きです。";
        category = Category.Batting;
        leaderSkill = LeaderSkill.Batting;
        // Level 2 gives a drain of 23.
        baseEnergyDrain = level * 10 + BASE_ENERGY_DRAIN;
        baseMotivateDrain = 8;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Special; }
    }

    /// <summary>
    /// 週に一度の冬季練習。筋力・体力が伸び、ミートと長打はティー打撃と同じ判定
    /// </summary>
    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        // Strength and Toughness rise before the base TeeBatting.DoTraining runs.
        player.Strength += 1;
        player.Toughness += 1;
        base.DoTraining(player, leader, log);
    }

    /// <summary>
    /// 王様タイプは目標値＋20
    /// </summary>
    protected override int GetTargetValue(Player player, int sence, int leaderskill)
    {
        // The 20 for Character 0 is added on top of whatever the base returns, so it can stack
        // with the growing-category bonus.
        return base.GetTargetValue(player, sence, leaderskill) + (player.Character == 0 ? 20 : 0);
    }
}
