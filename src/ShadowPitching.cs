/// <summary>
/// シャドーピッチング
/// </summary>
public class ShadowPitching : TrainingStrategy
{
    public ShadowPitching()
    {
        name = "シャドウピッチ";
        level = 1;
        explain = "ボールを持たずにフォームを確かめ、投球技術を上げます。肩は消耗しません。投手以外は効果が半分です。\n自分のフォームを見つめ直すので、フォームを変えたくなる事もあります。";
        category = Category.Throwing;
        leaderSkill = LeaderSkill.Battery;
        // This drill uses 2 more energy than the base amount but causes only a small loss of
        // motivation.
        baseEnergyDrain = BASE_ENERGY_DRAIN + 2;
        baseMotivateDrain = 3;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.ShadowPitching; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        // Motivation falls by the fixed drain, offset by how well the leader and the player get
        // along.
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // Every trainee must be a Pitcher instance, otherwise this cast throws.
        Pitcher pitcher = (Pitcher)player;
        // The chance falls as skill rises, because twice the current skill is subtracted; for
        // example, skill 10 removes 20.
        int target = GetTargetValue(player, player.SencePitch, manager.SkillBattery) - pitcher.SkillPitching * 2;
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        // The roll is drawn from 1 up to TARGET_BASE_MAX minus 1. A player at TrainingPosition 1
        // gains the full amount, while any other player gains half of it, rounded down (3 becomes
        // 1).
        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(pitcher.SkillPitching) >= targetRate)
        {
            // 投手以外は半分（切り捨て）
            pitcher.SkillPitching += pitcher.TrainingPosition == 1 ? GetUpWithMotivation(player) : GetUpWithMotivation(player) / 2;
        }

        // Energy is taken after the skill roll, so the roll does not depend on the energy spent by
        // this session.
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
