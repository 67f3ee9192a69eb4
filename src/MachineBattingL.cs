/*
 * Large-venue batting machine that reuses MachineBatting's DoTraining through MachineBatting2,
 * with a bigger motivation boost and more frequent Strength gains.
 */
using System;

/// <summary>
/// マシン打撃
/// </summary>
public class MachineBattingL : MachineBatting2 {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MachineBattingL()
    {
		name = "マシン打撃(大)";
        level = 2;
		explain = "マシンを使って効率よく打撃練習できます。ただ、機械のコントロールは正確な分、選球眼は身に付きません。広い球場で行うので、気分良くパワーが付きます。";
		category = Category.Batting;
		leaderSkill = LeaderSkill.Batting;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 5;
		// -2 - 5 = -7, which gives two more motivation per session than MachineBatting2.
		baseMotivateDrain = -level - 5;
	}

    /// <summary>
    /// ランダムで成長する身体能力
    /// </summary>
    protected override void GrowExtraPhisical(Player player)
    {
        // Range(0, 4 - level) is Range(0, 2) at level 2, a 1-in-2 chance versus 1 in 3 in the
        // inherited version.
        if (UnityEngine.Random.Range(0, 4 - level) == 0) player.Strength++;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.MachineBattingLarge;
        }
    }
}
