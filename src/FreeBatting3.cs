/*
 * Level-3 free batting that keeps the whole FreeBatting session and changes only the plan, the
 * drains and eye training, so the eye check can now grant or raise the Eye special skill. Strength
 * growth uses the inherited 7 - level range, which gives one chance in four here.
 */
using UnityEngine;

public class FreeBatting3 : FreeBatting
{
    public FreeBatting3()
    {
        name = "フリーバッティング";
        level = 3;
        explain = "バッティング技術を向上させます。ただし実戦向けで難易度は高く、上級者向けです。選球眼が上がる時もあります。";
        category = TrainingStrategy.Category.Batting;
        leaderSkill = TrainingStrategy.LeaderSkill.Batting;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 4;
        baseMotivateDrain = -7;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.FreeBatting3; }
    }

    /// <summary>
    /// Here targetRate is the random roll. On success the eye skill is added at 1, or raised by one
    /// until it reaches 3.
    /// </summary>
    protected override void TrainEye(Player player, Manager manager, int target, int targetRate)
    {
        // The eye target turns negative once twice the eye value exceeds sense plus leader skill.
        // With positive rates the check then never passes, because the roll is at least 1.
        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.Eye) >= targetRate)
        {
            if(!player.SpecialSkills.ContainsKey(Player.Skill.Eye))
            {
                player.SpecialSkills.Add(Player.Skill.Eye, 1);
            }else if(player.SpecialSkills[Player.Skill.Eye] < 3)
            {
                player.SpecialSkills[Player.Skill.Eye] = player.SpecialSkills[Player.Skill.Eye]+1;
            }
        }
    }
}
