/// <summary>
/// ダッシュ
/// </summary>
public class Sprint : TrainingStrategy
{
    public Sprint()
    {
        name = "ダッシュ";
        // With the tire (item 8) the drill is level 3; without it, level 2. The level feeds both
        // the energy cost and the extra speed roll.
        if (GameData.GetMySchool().hasItem(8)) //タイヤ
        {
            level = 3;
        }
        else
        {
            level = 2;
        }
        explain = "短い距離を全力で走り込み、走力と脚力を上げます。体力も付きます。タイヤがあると練習の強度が上がります。";
        category = Category.Physical;
        leaderSkill = LeaderSkill.Running;
        // Level 2 costs the base drain plus 10, and level 3 costs the base drain plus 15.
        baseEnergyDrain = level * 5 + BASE_ENERGY_DRAIN;
        baseMotivateDrain = 6;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Sprint; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // A negative leader physical bonus is treated as 0, so a poor leader never lowers the
        // chance.
        int leadPhisicalRev = UnityEngine.Mathf.Max(GetLeadPhisicalRev(manager, player), 0);
        // 走力は毎回1、上限に近いほど出にくい判定でもう1
        player.RunSpeed += 1;
        // The roll ranges from 40 up to TARGET_BASE_MAX minus 1, and it is made after the first
        // point has been added. For example, level 2, limit 60, speed 51 and bonus 2 give 60 + 9 +
        // 6 = 75, so a roll from 40 to 75 adds a second point.
        int rndValue = UnityEngine.Random.Range(40, TARGET_BASE_MAX);
        if (rndValue <= level * 30 + player.RunSpeedLimit - player.RunSpeed + leadPhisicalRev * 3)
        {
            player.RunSpeed += 1;
        }
        player.LegPow += 1;
        // Range(0, 2) returns 0 or 1, so toughness rises on half of the sessions.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            player.Toughness += 1;
        }

        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
