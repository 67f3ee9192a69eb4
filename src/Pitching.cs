/*
 * Pitching practice. It adds Toughness and random ThrowPow and RunSpeed gains, then casts the
 * player to Pitcher and branches on TrainingPosition. Position 2 rolls only for SkillCacth.
 * Everyone else rolls for SkillPitching and, separately, for one step on an existing special
 * pitch, with item 6 adding 15 to both targets. Energy drain and AfterTraining follow, without
 * CenterCondition.
 */
using System;

/// <summary>
/// 投球
/// </summary>
public class Pitching : TrainingStrategy {
    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.Pitching;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Pitching()
    {
		name = "投球練習";
        level = 2;
		explain = "投球練習。野手でもできますが、捕手だと捕手力のみ上がります。\nリーダーに求められるのはバッテリー技術のみです。";
		category = Category.Throwing;
		leaderSkill = LeaderSkill.Battery;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 20;
		baseMotivateDrain = -5;
	}

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation - baseMotivateDrain + GetLeadCompatiEffect(manager, player);

		player.Toughness += 1;
		// This roll and the next are independent: ThrowPow rises with a 7-in-15 chance and gains 2
		// when both hit (1 in 15).
		if (UnityEngine.Random.Range (0, 5) == 0) {
			player.RunSpeed += 1;
			player.ThrowPow += 1;
		}
        if ( UnityEngine.Random.Range(0, 3) == 0)
        {
            player.ThrowPow += 1;
        }

        // Every trainee is cast here, catchers and fielders included, so the player must be a
        // Pitcher instance.
        Pitcher p = (Pitcher)player;
		if (p.TrainingPosition == 2) { //捕手
            int target = GetTargetValue(player, player.SenceDefence, manager.SkillBattery) - p.SkillCacth * 2;

            //成長判定
            int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(p.SkillCacth) >= rndValue)
            {
                p.SkillCacth += GetUpWithMotivation(player);
            }
		} else { //投手 or 野手
            int facilityBonus = 0;
            if(GameData.GetMySchool().hasItem(6)) //球質向上施設
            {
                facilityBonus = 15;
            }

            //球質
            int target = GetTargetValue(player, player.SencePitch, manager.SkillBattery) + facilityBonus - p.SkillPitching * 2;

            //成長判定
            int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(p.SkillPitching) >= rndValue)
            {
                p.SkillPitching += GetUpWithMotivation(player);
            }

            //変化球
            target = player.SencePitch + manager.SkillBattery + facilityBonus - 30;

            rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(p.SkillPitching) >= rndValue)
            {
                foreach (SpecialBall key in p.SpecialBallList.Keys)
                {
                    // Pitches are tried in key order and the first that passes is raised, so at
                    // most one improves. Against a roll of 1..20, a pitch at level 0 passes 3 in
                    // 20, level 1 passes 2 in 20, level 2 passes 1 in 20, and level 3 or more
                    // never passes.
                    if (3 - p.SpecialBallList[key] >= UnityEngine.Random.Range(1, 21))
                    {
                        p.SpecialBallList[key] += 1;
                        break;
                    }
                }
            }
        }

        player.NowEnergy -= baseEnergyDrain;

		AfterTraining (player, leader, log);
	}
}
