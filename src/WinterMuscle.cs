/// <summary>
/// 冬季練習（身体力強化）
/// </summary>
public class WinterMuscle : TrainingStrategy
{
    public WinterMuscle()
    {
        name = "身体力強化";
        // With item 7 the level becomes 3, which raises the drain from 23 to 33 and adds 30 to
        // each threshold below.
        if (GameData.GetMySchool().hasItem(7)) //筋力向上施設1
        {
            level = 3;
        }
        else
        {
            level = 2;
        }
        explain = "身体を鍛えることに終始します。学校に筋トレ用具があると有効です。軍人タイプの生徒向きです。";
        category = Category.Physical;
        leaderSkill = LeaderSkill.Character;
        baseEnergyDrain = level * 10 + BASE_ENERGY_DRAIN;
        baseMotivateDrain = 10;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Special; }
    }

    /// <summary>
    /// 週に一度の冬季練習。筋力・体力は必ず伸び、筋力・肩・走力は上限に近いほど出にくい判定でさらに伸びる
    /// </summary>
    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // A negative leader correction counts as 0; Character 1 adds 10, which is worth 30 in each
        // threshold.
        int rev = UnityEngine.Mathf.Max(GetLeadPhisicalRev(manager, player), 0);
        if (player.Character == 1) //軍人タイプ
        {
            rev += 10;
        }
        player.Strength += 2;
        player.Toughness += 2;
        // Range(40, 100) rolls 40 to 99, and Strength is read after the +2 above. Example at level
        // 2: limit 80, Strength 60 and rev 0 give 80, so 41 of 60 rolls succeed; the closer a stat
        // is to its limit, the rarer the extra gain.
        if (UnityEngine.Random.Range(40, TARGET_BASE_MAX) <= level * 30 + player.StrengthLimit - player.Strength + rev * 3)
        {
            player.Strength += 2;
        }
        if (UnityEngine.Random.Range(40, TARGET_BASE_MAX) <= level * 30 + player.ThrowPowLimit - player.ThrowPow + rev * 3)
        {
            player.ThrowPow += 1;
        }
        if (UnityEngine.Random.Range(40, TARGET_BASE_MAX) <= level * 30 + player.RunSpeedLimit - player.RunSpeed + rev * 3)
        {
            player.RunSpeed += 1;
        }

        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
