/*
 * Large-ground version of level-3 free batting: it inherits the session and eye training from
 * FreeBatting3, adds more motivation and makes strength growth likelier.
 */
using UnityEngine;

public class FreeBattingL : FreeBatting3
{
    public FreeBattingL()
    {
        name = "フリーバッティング(大)";
        level = 3;
        explain = "バッティング技術を向上させます。ただし実戦向けで難易度は高く、上級者向けです。選球眼が上がる時もあります。広い球場で行うのでストレス少なく身体能力が向上します。";
        category = TrainingStrategy.Category.Batting;
        leaderSkill = TrainingStrategy.LeaderSkill.Batting;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 4;
        baseMotivateDrain = -9;
    }

    protected override void GrowExtraPhisical(Player player)
    {
        // At level 3 this is Range(0,3), so strength rises one time in three instead of one in
        // four.
        if (UnityEngine.Random.Range(0, 6 - level) == 0)
        {
            player.Strength += 1;
        }
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.FreeBattingLarge; }
    }
}
