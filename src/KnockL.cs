/*
 * Configures a level-2 variant of the Knock drill with 8 extra energy drain and a negative
 * motivation drain, reports the KnockLarge plan, and overrides GrowExtraPhisical with its own
 * random physical gains.
 */
using System;

/// <summary>
/// シートノック(大)
/// </summary>
public class KnockL : Knock {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public KnockL()  {
		name = "シートノック(大)";
        level = 2;
        baseEnergyDrain = BASE_ENERGY_DRAIN + 8;
        // Negative, so where a drill subtracts baseMotivateDrain from Motivation, as the sibling
        // drills here do, this adds 2.
        baseMotivateDrain = -2;
        category = Category.Fielding;
        leaderSkill = LeaderSkill.Fielding;
		explain = "選手を定位置に付かせた守備練習の基本です。各自「練習中の守備位置」の守備能力が上がります。\n内野は内野基礎が、外野は外野守備が16程度の生徒に最適です。広い球場で行うので気持ちよく身体能力が上がります。";
	}

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.KnockLarge;
        }
    }

    /// <summary>
    /// ランダムで成長する身体能力
    /// </summary>
    protected override void GrowExtraPhisical(Player player)
    {
        // Three independent rolls with an exclusive upper bound: 1 in 5 for Toughness, 1 in 2 for
        // RunSpeed, 1 in 3 for ThrowPow. All three can rise in one session.
        if (UnityEngine.Random.Range(0, 5) == 0) player.Toughness++;
        if (UnityEngine.Random.Range(0, 2) == 0) player.RunSpeed++;
        if (UnityEngine.Random.Range(0, 3) == 0) player.ThrowPow++;
    }
}
