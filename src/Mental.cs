/*
 * Mental training. A fixed-target roll, scaled only by leader compatibility, may grant or raise
 * one randomly chosen special skill and logs a message when it does. Motivation and energy are
 * untouched, and Rusty rises by 2 before AfterTraining.
 */
using System;

/// <summary>
/// メンタルトレーニング
/// </summary>
public class Mental : TrainingStrategy {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Mental()
    {
		name = "メンタルトレーニング";
		explain = "精神面の向上です。ピンチに強くなったりします。\n疲労も溜まりません。";
        level = 3;
		leaderSkill = LeaderSkill.Character;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.Mental;
        }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

        //メンタル性質獲得
        int target = 80;
        // The target of 80 is not reduced by any current skill, so the chance depends only on the
        // roll and leader compatibility.
        int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        if (target * GetLeadCompatiProbabRate(manager, player) >= rndValue)
        {
            // Range(1, 5) yields 1 to 4, so only Skill enum values 1 through 4 can be picked.
            var r = UnityEngine.Random.Range(1, 5);
            var v = (Player.Skill)System.Enum.ToObject(typeof(Player.Skill), r);

            string s = "";
            // A new skill needs fewer than five held, but a skill already held can still rise
            // while five are held. Levels stop at 3.
            if (player.SpecialSkills.Count < 5 || player.SpecialSkills.ContainsKey(v))
            {
                if (!player.SpecialSkills.ContainsKey(v))
                {
                    player.SpecialSkills[v] = 1;
                    s += "「" + GameDictionalies.GetSkillStr(v) + "に強くなった気がする」\n";
                }
                else if (player.SpecialSkills[v] < 3) {
                    player.SpecialSkills[v] += 1;
                    s += "「" + GameDictionalies.GetSkillStr(v) + "に強くなった気がする」\n";
                }
            }

            // s stays empty when nothing changed, for example when the skill is already at 3 or
            // five others are held, and then no log entry is added.
            if (s.Length > 0)
            {
                log.AddLog(player, s);
            }
        }

        player.Rusty += 2;

		AfterTraining (player, leader, log);
    }
}
