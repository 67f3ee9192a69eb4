/*
 * Rest day. DoTraining restores energy and motivation and may reset a condition trend heading
 * toward an extreme. A single roll then picks either a small skill-loss group or added Rusty. It
 * ends with AdjustMinMax instead of AfterTraining.
 */
using System;

/// <summary>
/// 休息
/// </summary>
public class Rest : TrainingStrategy {
    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.Rest;
        }
    }

    /// <summary>
    /// 練習実行
    /// </summary>
    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		// Integer division: ToughnessWithRusty of 50 restores 16.
		player.NowEnergy += player.ToughnessWithRusty/3;
		player.Motivation += 10;

		// && binds tighter than ||, so a reset is possible only for a falling trend below 25 or a
		// rising trend above 75, and then with a 1-in-3 chance.
		if (player.ConditionVelocity < 0 && player.Condition < 25  || player.ConditionVelocity > 0 && player.Condition > 75) {
			if(UnityEngine.Random.Range(0, 3) == 0) player.ConditionVelocity = 0;
		}
		CenterCondition (player);

        //Rest時のみ、投球・バッティング・走塁・守備技術のランダム下降あり
        int r = UnityEngine.Random.Range(0, 18);
        // r is 0..17. Values 1 to 4 each pick one loss group (4 in 18), 12 to 17 add Rusty (6 in
        // 18), and the rest change nothing.
        switch (r)
        {
            case 1:
                // This cast requires the player to be a Pitcher instance.
                Pitcher p = (Pitcher)player;
                p.SkillPitching -= 1;
                player.SkillPitchDefence -= 1;
                p.SkillPickOff -= 1;
                break;
            case 2:
                // Only the infield position skills are clamped at 0 right here. The other groups
                // subtract without a clamp before AdjustMinMax runs.
                player.Skill1B = UnityEngine.Mathf.Max(player.Skill1B - 1, 0);
                player.Skill2B = UnityEngine.Mathf.Max(player.Skill2B - 1, 0);
                player.Skill3B = UnityEngine.Mathf.Max(player.Skill3B - 1, 0);
                player.SkillSS = UnityEngine.Mathf.Max(player.SkillSS - 1, 0);
                break;
            case 3:
                player.SkillBant -= 1;
                player.SkillBat -= 1;
                player.SkillRun -= 1;
                break;
            case 4:
                player.SkillCacth -= 1;
                player.SkillInField -= 1;
                player.SkillOutField -= 1;
                break;
        }

        if(r > 11)
        {
            player.Rusty += 3;
        }

        AdjustMinMax(player);
    }
}
