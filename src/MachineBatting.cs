/*
 * Batting-machine drill that also serves as the base for the level-2, level-3 and large variants;
 * they reuse this DoTraining and change only constructor fields or GrowExtraPhisical. One base
 * target comes from batting sense and the leader's SkillBat, and twice each skill is subtracted to
 * get separate targets. SkillBat always gets a roll. Average-type batters then roll for SkillBant
 * and all others for SkillLongHit, with a 1.6x gain for the matching specialist type.
 */
using System;

/// <summary>
/// マシン打撃
/// </summary>
public class MachineBatting : TrainingStrategy {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MachineBatting()
    {
		name = "マシン打撃";
        level = 1;
		explain = "マシンを使って効率よく打撃練習できます。ただ、機械のコントロールは正確な分、選球眼は身に付きません。難易度も高くありません。アベレージ型の生徒はバントも練習します。";
		category = Category.Batting;
		leaderSkill = LeaderSkill.Batting;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 5;
		// At level 1 this is -4, and subtracting it in DoTraining raises motivation by 4.
		// Subclasses recompute it from their own level.
		baseMotivateDrain = -level - 3;
	}

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.MachineBatting;
        }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation - baseMotivateDrain + GetLeadCompatiEffect(manager, player);

		int baseTarget = GetTargetValue (player, player.SenceBatting, manager.SkillBat);
		int targetBat = baseTarget - player.SkillBat * 2;
		int targetLongHit = baseTarget - player.SkillLongHit * 2;
		int targetBant = baseTarget - player.SkillBant * 2;

		//成長判定
		int rndValue = UnityEngine.Random.Range (1, TARGET_BASE_MAX);
		if (targetBat * GetLeadCompatiProbabRate (manager, player) * GetLevelProbabRate (player.SkillBat) >= rndValue) {
            if (player.GetBatterType() == Player.BatterType.MiddleHitter)
            {
                // Middle hitters get 1.6 times the gain, floored: a gain of 3 becomes 4 (4.8
                // floored).
                player.SkillBat += UnityEngine.Mathf.FloorToInt(GetUpWithMotivation(player) * 1.6f);
            }
            else
            {
                player.SkillBat += GetUpWithMotivation(player);
            }
		}

        //バント＆長打
		if (player.GetBatterType () == Player.BatterType.Average) {
            // A fresh roll for the second skill, so the SkillBat result does not decide it.
            rndValue = UnityEngine.Random.Range (1, TARGET_BASE_MAX);
            if (targetBant * GetLeadCompatiProbabRate (manager, player) * GetLevelProbabRate (player.SkillBant) >= rndValue) {
                player.SkillBant += GetUpWithMotivation(player);
            }
		} else {
            rndValue = UnityEngine.Random.Range (1, TARGET_BASE_MAX);
            if (targetLongHit * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillLongHit) >= rndValue)
            {
                // Only sluggers get the 1.6x long-hit gain. Other non-average types get the plain
                // gain.
                if (player.GetBatterType() == Player.BatterType.Slugger)
                {
                    player.SkillLongHit += UnityEngine.Mathf.FloorToInt(GetUpWithMotivation(player) * 1.6f);
                }
                else
                {
                    player.SkillLongHit += GetUpWithMotivation(player);
                }
            }
		}

		// This is a virtual call, so MachineBattingL's override runs here for that subclass.
		GrowExtraPhisical (player);

        player.NowEnergy -= baseEnergyDrain;

		CenterCondition (player);

		AfterTraining (player, leader, log);
    }

    /// <summary>
    /// ランダムで成長する身体能力
    /// </summary>
    protected override void GrowExtraPhisical(Player player)
    {
        // Range(0, 5 - level) gives a Strength chance of 1 in 4 at level 1, 1 in 3 at level 2 and
        // 1 in 2 at level 3. Subclasses that only change level therefore gain Strength more often.
        if (UnityEngine.Random.Range(0, 5-level) == 0) player.Strength++;
    }
}
