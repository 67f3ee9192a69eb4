/*
 * Holds one school. The fixed values come from SchoolDao; popularity, cooperation, money and
 * ground state change as the game runs. The school also keeps its owned items and team skills, and
 * it derives the weekly cost limit from Money and Cooporate.
 */
using System.Collections.Generic;
using Defines;

/// <summary>
/// 学校
/// </summary>
public class School
{
    /// <summary>
    /// Public is an alias with the same value as PUBLIC (0), so the two names compare equal;
    /// PRIVATE is 1.
    /// </summary>
    public enum SchoolType
    {
        PUBLIC,
        Public = PUBLIC,
        PRIVATE,
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int StateId { get; set; }
    public SchoolType SchoolTypeEnum { get; set; }
    public int Popular { get; set; }
    public int PopularPreGame { get; set; }
    public int PopularSummer { get; set; }
    public string PopularEventText { get; set; }
    public int Cooporate { get; set; }
    public int CooporatePreGame { get; set; }
    public int Money { get; set; }
    /// <summary>
    /// 週間コストの上限（学校の財政と後援で上がる）
    /// </summary>
    public int TotalCost
    {
        // For example, Money 2 and Cooporate 3 give 30 + 5 × 3 = 45.
        get { return 30 + (Money + Cooporate) * 3; }
    }
    public List<Item> ItemList { get; set; } = new List<Item>();
    public List<TeamSkill> TeamSkills { get; set; } = new List<TeamSkill>();

    public bool IsEntryFinal { get; set; }
    public bool IsEntryLocalFinal { get; set; }
    public bool IsGraduated { get; set; }
    public int CountYearTrainGame { get; set; }
    public bool IsProduceGround { get; set; }
    public int ProduceGroundStatus { get; set; }

    public int SpecialTrainingId { get; set; }
    public int SpecialTrainingRivalId { get; set; }
    public int SpecialTrainingTeamSkillId { get; set; }
    public int CounteredRivalId { get; set; }
    public int WinterTrainingId { get; set; }

    /// <summary>
    /// Matches on Item.Id only, and returns false when ItemList is empty.
    /// </summary>
    public bool hasItem(int id)
    {
        return ItemList.Exists(item => item.Id == id);
    }

    /// <summary>
    /// グラウンド（大）か（小）を持っているか
    /// </summary>
    public bool hasGround()
    {
        return hasItem(1) || hasItem(2);
    }
}
