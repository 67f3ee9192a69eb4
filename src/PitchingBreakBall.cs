/*
 * Breaking-ball drill. Catchers at position 2 roll only for SkillCacth. Others roll once and, on
 * success, either learn a new pitch from a teammate through GetNewBall or raise one existing
 * pitch. HasLackBall blocks learning while any pitch sits at level 1 or the pitches are together
 * three or more levels short of 3. GetNewBall picks a random qualifying teammate and pitch, then
 * lets body size, arm angle and compatibility decide whether the pitch is learned.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 変化球練習
/// </summary>
public class PitchingBreakBall : TrainingStrategy {
    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.PitchingBreakingBall;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PitchingBreakBall()
    {
		name = "変化球練習";
        level = 2;
		explain = "変化球の精度を上げます。手持ちの球種の精度を高めるのが主ですが、まれに練習仲間から自分にない球種を教えてもらう事もあります。野手でもできますが、捕手だと捕手力のみ上がります。\nリーダーに求められるのはバッテリー技術です。";
		category = Category.Throwing;
		leaderSkill = LeaderSkill.Battery;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 20;
		// Subtracting -7 raises motivation by 7.
		baseMotivateDrain = -7;
	}

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation - baseMotivateDrain + GetLeadCompatiEffect(manager, player);

		if ( UnityEngine.Random.Range(0, 5) == 0)
        {
            player.ThrowPow += 1;
        }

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
            if (GameData.GetMySchool().hasItem(6)) //球質向上施設
            {
                facilityBonus = 15;
            }

            // A fixed penalty of 12 replaces the usual twice-skill penalty, while
            // GetLevelProbabRate still uses SkillPitching.
            int target = GetTargetValue(player, player.SencePitch, manager.SkillBattery) + facilityBonus - 12;

            //成長判定
            int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(p.SkillPitching) >= rndValue)
            {
                // Range(0, 8) is 0..7, so learning needs a roll above count + 3. That is 4 in 8
                // with no pitches, 1 in 8 with three, and never with four or more. Otherwise, or
                // when HasLackBall is true, an existing pitch is worked on.
                if (UnityEngine.Random.Range(0, 8) > p.SpecialBallList.Count + 3 && !HasLackBall(p))
                {
                    GetNewBall(player as Pitcher, log);
                }
                else
                {
                    foreach (SpecialBall key in p.SpecialBallList.Keys)
                    {
                        // Range(1, 3) is 1 or 2. A pitch at level 0 or 1 always passes, level 2
                        // passes half the time, and level 3 never. The break leaves the loop right
                        // after changing the dictionary, so enumeration of Keys does not continue
                        // over the modified collection.
                        if (3 - p.SpecialBallList[key] >= UnityEngine.Random.Range(1, 3)) {
                            p.SpecialBallList[key] += 1;
                            break;
                        }
                    }
                }
            }
        }

        player.NowEnergy -= baseEnergyDrain;

		AfterTraining (player, leader, log);
	}

    /// <summary>
    /// 途中変化球があるか、何種類も所持しているか
    /// </summary>
    private bool HasLackBall(Pitcher p)
    {
        // The result is true if any pitch is at level 1, or if the shortfalls below level 3 sum to
        // three or more. For example, levels 2, 2 and 2 give 3, which is true, while levels 3 and
        // 2 give 1, which is false.
        bool hasLevel1Ball = false;
        int cnt = 0;
        foreach(var t in p.SpecialBallList.Values) //途中変化球が存在するか
        {
            cnt += 3-t;
            if (t == 1) hasLevel1Ball = true;
        }
        return cnt >= 3 || hasLevel1Ball;
    }

    /// <summary>
    /// ほかの投手から変化球を伝授してもらえる
    /// </summary>
    private void GetNewBall(Pitcher player, TrainingResultLog log)
    {
        var pList = new List<Player>();
        foreach (var t in GameData.GetMyPlayers())
        {
            // Only teammates with a plan for today count. When the learner also has one, the plans
            // must match.
            if (t.TrainingDic.ContainsKey(GameData.NowDayInWeek))
            {
                if (player.TrainingDic.ContainsKey(GameData.NowDayInWeek) &&
                    player.TrainingDic[GameData.NowDayInWeek] != t.TrainingDic[GameData.NowDayInWeek]) continue;
                if ((t as Pitcher).SpecialBallList.Count == 0) continue;
                bool canTeach = false;
                foreach (var key in (t as Pitcher).SpecialBallList.Keys)
                {
                    // A teammate qualifies if he knows a pitch the learner lacks, in a category
                    // where the learner holds fewer than two pitches.
                    if(!player.SpecialBallList.ContainsKey(key) && player.CountSpecialBallByCategory(key.CategoryEnum) < 2)
                    {
                        canTeach = true;
                    }
                }
                if (canTeach) { pList.Add(t); }
            }
        }

        // With no teacher, nothing is learned or logged.
        if(pList.Count == 0) return;

        int rndValue = UnityEngine.Random.Range(0, pList.Count);
        Pitcher pitcher = pList[rndValue] as Pitcher;
        var newBallList = new List<SpecialBall>();
        foreach (var key in pitcher.SpecialBallList.Keys)
        { 
            // Only balls the learner lacks, from categories where he holds fewer than two.
            if(!player.SpecialBallList.ContainsKey(key) && player.CountSpecialBallByCategory(key.CategoryEnum) < 2) newBallList.Add(key);
        }

        // Applies the same filter as the teacher check above, limited to the chosen teacher's
        // pitches.
        if (newBallList.Count == 0) return;

        rndValue = UnityEngine.Random.Range(0, newBallList.Count);
        var newBall = newBallList[rndValue];

        // The teacher is wrapped as a Manager so that GetLeadCompatiEffect rates teacher-learner
        // compatibility the way it rates a leader.
        var manager = Manager.CreateManager(pitcher);

        //投げかた補正
        int anglediff = 0;
        if(player.ArmAngleEnum != pitcher.ArmAngleEnum)
        {
            // Different arm angles cost 5 plus 5 per step between the enums' underlying values: a
            // gap of 2 gives 15.
            anglediff += (UnityEngine.Mathf.Abs(pitcher.ArmAngleEnum.GetHashCode() - player.ArmAngleEnum.GetHashCode())*5)+5;
        }

        // Subtracting (effect - 10) means an effect below 10 adds to the mismatch and one above 10
        // reduces it. For example, an effect of 4 adds 6.
        anglediff -= GetLeadCompatiEffect(manager, player)-10;

        // The suffix is added only when the learner entered later than the teacher.
        string sanstr = player.EnterYear > pitcher.EnterYear ? "さん" : "";
        // Mismatch is the height gap plus 10 times the width gap plus anglediff, and learning
        // fails when it exceeds a roll of 0..34. For example, a height gap of 5, width gap 0, same
        // angle and effect 10 give 5, which fails on 5 of 35 rolls. A mismatch of 35 or more
        // always fails.
        if (UnityEngine.Mathf.Abs(player.Height - pitcher.Height) + UnityEngine.Mathf.Abs(player.Width - pitcher.Width)*10 + anglediff > UnityEngine.Random.Range(0, 35))
        {
            // A failed attempt is still logged, but IsGetNewBall is left unchanged.
            DictionaryUtil.Add(log.Log, player, "「"+pitcher.NameFirst + sanstr + "から" + newBall.Name + "を教わろうと思ったけど、自分には合わない投げ方みたい…」\n");
            return;
        }

        // The new pitch starts at level 1, which keeps HasLackBall true until that pitch is
        // raised.
        player.SpecialBallList.Add(newBall, 1);
        DictionaryUtil.Add(log.Log, player, "「" + pitcher.NameFirst + sanstr + "から教わった" + newBall.Name + "…使えそうだ…！」\n");
        log.IsGetNewBall = true;
    }
}
