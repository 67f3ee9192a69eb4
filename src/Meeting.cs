/*
 * Meeting session. Motivation changes only by the leader effect, and a Wisdom roll uses a fixed
 * sense of 40 and the leader's averaged battery and running skills. A Wisdom success may add
 * Humanity, and trainees at position 2 also roll for catcher Lead. No energy is drained, and Rusty
 * rises by 3 before AfterTraining.
 */
using System;

/// <summary>
/// ミーティング
/// </summary>
public class Meeting : TrainingStrategy {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Meeting()
    {
		name = "ミーティング";
		explain = "野球に対する知識を深めます。野球脳が上がることで、走塁や捕手のリードが上がります。練習への取り組みや人生訓を語ることもあり、人間性が上がる事もあります。疲労は溜まりません。リーダーはバッテリー技術と走塁技術を問われます。";
		level = 3;
		leaderSkill = LeaderSkill.Running;
	}

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.Meeting;
        }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation + GetLeadCompatiEffect(manager, player);

        //野球脳UP
		int target = GetTargetValue(player, 40, (manager.SkillBattery + manager.SkillRun) / 2) - player.Wisdom*2;

		int rndValue = UnityEngine.Random.Range (1, TARGET_BASE_MAX);
		// Unlike the skill drills, there is no GetLevelProbabRate factor here.
		if (target * GetLeadCompatiProbabRate (manager, player) >= rndValue) {
			player.Wisdom += GetUpWithMotivation(player);

            // Humanity can rise only on a Wisdom success, with a 1-in-3 chance.
            if(UnityEngine.Random.Range (0, 3) == 0)
            {
                player.Humanity += 1;
            }
		}

        if (player.TrainingPosition == 2)
        {
            // Reached only for position 2, where the player is treated as a Catcher.
            Catcher c = (player as Catcher);
            //リード
            target = GetTargetValue(player, 40, manager.SkillBattery/2) - c.Lead*2;

            rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) >= rndValue)
            {
                // Half the gain, rounded up: a gain of 3 becomes 2 and a gain of 1 stays 1.
                c.Lead += UnityEngine.Mathf.CeilToInt(GetUpWithMotivation(player)/2f);
            }
        }

		CenterCondition (player);

        player.Rusty += 3;

		AfterTraining (player, leader, log);
    }
}
