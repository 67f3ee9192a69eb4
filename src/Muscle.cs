/*
 * Strength training whose level, energy drain and motivation drain are fixed in the constructor by
 * whether the school owns item 7. DoTraining applies motivation, then bonuses from that item and
 * from a matching GrowingCategory. Two rolls follow that favour players far below ThrowPowLimit or
 * StrengthLimit. Strength and Toughness rise unconditionally, and CenterCondition is not called.
 */
using System;

/// <summary>
/// 筋トレ
/// </summary>
public class Muscle : TrainingStrategy {
    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.Muscle;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Muscle()
    {
		name = "筋力トレーニング";

        // Level and drains are decided once per instance here. Only the ThrowPow bonus in
        // DoTraining re-checks the item.
        if(GameData.GetMySchool().hasItem(7)) //筋力向上施設1
        {
            level = 3;
        }else{
            level = 2;
        }

		explain = "上半身を中心に鍛え、筋力がアップします。肩の筋肉は着けにくいのでよりよい器具が必要です。";
		category = Category.Physical;
		leaderSkill = LeaderSkill.Character;
		// Level 3 gives BASE_ENERGY_DRAIN + 24 and level 2 gives BASE_ENERGY_DRAIN + 16.
		baseEnergyDrain = level * 8 + BASE_ENERGY_DRAIN;

        if (GameData.GetMySchool().hasItem(7)) //筋力向上施設1
        {
            baseMotivateDrain = 4;
        }
        else
        {
            baseMotivateDrain = 8;
        }
	}

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation += GetLeadCompatiEffect(manager, player);
		player.Motivation -= baseMotivateDrain;

        // Negative leader revisions are clamped to 0, so a weak leader never lowers the thresholds
        // below.
        int leadPhisicalRev = UnityEngine.Mathf.Max(GetLeadPhisicalRev(manager, player), 0);

        if (GameData.GetMySchool().hasItem(7)) //筋力向上施設1
        {
            player.ThrowPow += 1;
        }

        if (player.GrowingCategory > 0)
        {
            // An enum's GetHashCode is its underlying value, so this compares the stored number
            // with the Physical category or All.
            if (player.GrowingCategory == category.GetHashCode() || player.GrowingCategory == Category.All.GetHashCode())
            {
                player.ThrowPow += 1;
                player.Strength += 1;
            }
        }

        //球速補正
        int rndValue = UnityEngine.Random.Range(40, TARGET_BASE_MAX);
        // The roll runs from 40 up to TARGET_BASE_MAX - 1. For example, level 2, ThrowPowLimit 80,
        // ThrowPow 50 and revision 2 give a threshold of 60 + 30 + 6 = 96.
        if(rndValue <= level*30 + player.ThrowPowLimit - player.ThrowPow + leadPhisicalRev*3)
        {
            player.ThrowPow += 1;
        }

        player.Strength += 2;
		rndValue = UnityEngine.Random.Range (40, TARGET_BASE_MAX);
		// The threshold uses Strength after the +2 above, so that fixed gain slightly lowers this
		// chance.
		if (rndValue <= level * 30 + player.StrengthLimit - player.Strength + leadPhisicalRev*3) {
			player.Strength += 2;
		}

        player.Toughness += 1;

        player.NowEnergy -= baseEnergyDrain;

		AfterTraining (player, leader, log);
	}
}
