/// <summary>
/// ランニング
/// </summary>
public class Running : TrainingStrategy
{
    public Running()
    {
        name = "ランニング";
        level = 1;
        explain = "長い距離を走り、体力（スタミナ）を付けます。体力の少ない生徒ほどよく伸びます。脚力や走力も少し上がります。";
        category = Category.Physical;
        leaderSkill = LeaderSkill.Character;
        // Drains 5 more energy than the shared base.
        baseEnergyDrain = BASE_ENERGY_DRAIN + 5;
        baseMotivateDrain = 4;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Running; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // 体力は毎回1、体力が少ないほど出やすい判定でもう1
        player.Toughness += 1;
        // The int overload of Range excludes its maximum, so the roll runs from 40 to
        // TARGET_BASE_MAX − 1. For example, level 1, Toughness 60 (after the +1) and no leader
        // bonus give a threshold of 30 + 100 − 60 = 70, so rolls from 40 to 70 pass. Lower
        // toughness raises the threshold.
        int rndValue = UnityEngine.Random.Range(40, TARGET_BASE_MAX);
        if (rndValue <= level * 30 + 100 - player.Toughness + UnityEngine.Mathf.Max(GetLeadPhisicalRev(manager, player), 0) * 3)
        {
            player.Toughness += 1;
        }
        // One in three chance.
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            player.LegPow += 1;
        }
        // One in five chance.
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            player.RunSpeed += 1;
        }

        // Drained after the toughness gain, so the clamp uses the new cap, and the setter keeps
        // the result at 0 or above.
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
