/*
 * Maps game codes to display strings and objects: training plans to fresh strategy instances,
 * place ids to names and costs, and skill, batter type, hand, weekday and prefecture codes to
 * labels. Id lookups index fixed arrays whose slot 0 is a blank placeholder, so ids start at 1,
 * and GetAreaName chains GetArea into its own name table.
 */
using System;

/// <summary>
/// ゲーム内の辞書（名称・区分の対応）
/// </summary>
public static class GameDictionalies
{
    /// <summary>
    /// 練習の種類から練習（Specialは練習メニューにないのでnull）
    /// </summary>
    public static TrainingStrategy GetTrainingStrategy(TrainingStrategy.TrainingPlan plan)
    {
        // Each call builds a new strategy object; any plan not listed, Special included, returns
        // null, so callers must check.
        switch (plan)
        {
            case TrainingStrategy.TrainingPlan.Rest: return new Rest();
            case TrainingStrategy.TrainingPlan.CatchBall: return new CatchBall();
            case TrainingStrategy.TrainingPlan.Pepper: return new Pepper();
            case TrainingStrategy.TrainingPlan.TeeBatting: return new TeeBatting();
            case TrainingStrategy.TrainingPlan.Swing: return new Swing();
            case TrainingStrategy.TrainingPlan.Bant: return new Bant();
            case TrainingStrategy.TrainingPlan.FreeBatting: return new FreeBatting();
            case TrainingStrategy.TrainingPlan.FreeBatting3: return new FreeBatting3();
            case TrainingStrategy.TrainingPlan.FreeBattingLarge: return new FreeBattingL();
            case TrainingStrategy.TrainingPlan.MachineBatting: return new MachineBatting();
            case TrainingStrategy.TrainingPlan.MachineBatting2: return new MachineBatting2();
            case TrainingStrategy.TrainingPlan.MachineBatting3: return new MachineBatting3();
            case TrainingStrategy.TrainingPlan.MachineBattingLarge: return new MachineBattingL();
            case TrainingStrategy.TrainingPlan.Knock: return new Knock();
            case TrainingStrategy.TrainingPlan.KnockLarge: return new KnockL();
            case TrainingStrategy.TrainingPlan.KnockInfield: return new KnockInfield();
            case TrainingStrategy.TrainingPlan.KnockOutfield: return new KnockOutfield();
            case TrainingStrategy.TrainingPlan.KnockTennis: return new KnockTennis();
            case TrainingStrategy.TrainingPlan.CaseKnock: return new CaseKnock();
            case TrainingStrategy.TrainingPlan.CaseKnockInfield: return new CaseKnockInfield();
            case TrainingStrategy.TrainingPlan.CaseKnockLarge: return new CaseKnockL();
            case TrainingStrategy.TrainingPlan.Pitching: return new Pitching();
            case TrainingStrategy.TrainingPlan.PitchingBreakingBall: return new PitchingBreakBall();
            case TrainingStrategy.TrainingPlan.ShadowPitching: return new ShadowPitching();
            case TrainingStrategy.TrainingPlan.PickOff: return new PickOff();
            case TrainingStrategy.TrainingPlan.PickOff1: return new PickOff1st();
            case TrainingStrategy.TrainingPlan.Running: return new Running();
            case TrainingStrategy.TrainingPlan.Sprint: return new Sprint();
            case TrainingStrategy.TrainingPlan.BaseRunning: return new BaseRunning();
            case TrainingStrategy.TrainingPlan.Muscle: return new Muscle();
            case TrainingStrategy.TrainingPlan.InnerGame: return new InnerGame();
            case TrainingStrategy.TrainingPlan.InnerGameLarge: return new InnerGameLarge();
            case TrainingStrategy.TrainingPlan.Meeting: return new Meeting();
            case TrainingStrategy.TrainingPlan.Mental: return new Mental();
            default: return null;
        }
    }

    /// <summary>
    /// 練習場所（1:大グラウンド 2:グラウンド 3:屋内練習場 4:坂道 5:部室 6:教室）とそのコスト
    /// </summary>
    public static Place GetPlace(int id)
    {
        // The arrays are indexed directly by id, so id 0 gives an empty name and cost 0, and ids
        // above 6 throw IndexOutOfRangeException; id 3, for example, gives the indoor practice
        // hall at cost 7.
        string[] names = { "", "大グラウンド", "グラウンド", "屋内練習場", "坂道", "部室", "教室" };
        int[] costs = { 0, 10, 8, 7, 5, 3, 0 };
        Place place = new Place();
        place.Name = names[id];
        place.Cost = costs[id];
        return place;
    }

    /// <summary>
    /// Name only, with the same id range as GetPlace.
    /// </summary>
    public static string GetPlaceStr(int id)
    {
        return GetPlace(id).Name;
    }

    /// <summary>
    /// Any skill not listed falls through to the recovery label.
    /// </summary>
    public static string GetSkillStr(Player.Skill skill)
    {
        switch (skill)
        {
            case Player.Skill.Pinch: return "ピンチ";
            case Player.Skill.Chance: return "チャンス";
            case Player.Skill.Adversity: return "逆境";
            case Player.Skill.BigStage: return "大舞台";
            case Player.Skill.Eye: return "選球眼";
            case Player.Skill.HideBall: return "球の出所";
            default: return "回復";
        }
    }

    /// <summary>
    /// Any other batter type shows as undecided.
    /// </summary>
    public static string GetBatterTypeStr(Player.BatterType batterType)
    {
        switch (batterType)
        {
            case Player.BatterType.Average: return "アベレージヒッター";
            case Player.BatterType.MiddleHitter: return "中距離ヒッター";
            case Player.BatterType.Slugger: return "スラッガー";
            default: return "未定";
        }
    }

    /// <summary>
    /// 打席（0:右 1:左 2:両）
    /// </summary>
    public static string GetHandStr(int hand)
    {
        // Only 1 and 2 are checked, so any other value, not just 0, shows right-handed.
        return hand == 1 ? "左" : hand == 2 ? "両" : "右";
    }

    /// <summary>
    /// 週の何日目か（1:月曜～7:日曜）から曜日の文字
    /// </summary>
    public static string ToDayOfWeekStr(int day)
    {
        // Day 1 takes the first character and day 7 the last; values outside 1 to 7 make Substring
        // throw ArgumentOutOfRangeException.
        return "月火水木金土日".Substring(day - 1, 1);
    }

    public static string GetStateName(int stateId)
    {
        // Index 0 is blank, so stateId indexes the array directly from 1; values past 47 throw.
        string[] names = { "", "北海道", "青森", "岩手", "宮城", "秋田", "山形", "福島", "茨城", "栃木", "群馬", "埼玉", "千葉", "東京", "神奈川",
            "新潟", "富山", "石川", "福井", "山梨", "長野", "岐阜", "静岡", "愛知", "三重", "滋賀", "京都", "大阪", "兵庫", "奈良", "和歌山",
            "鳥取", "島根", "岡山", "広島", "山口", "徳島", "香川", "愛媛", "高知", "福岡", "佐賀", "長崎", "熊本", "大分", "宮崎", "鹿児島", "沖縄" };
        return names[stateId];
    }

    /// <summary>
    /// 都道府県の地区（1:北海道 2:東北 3:関東 4:北信越 5:東海 6:近畿 7:中国 8:四国 9:九州）
    /// </summary>
    public static int GetArea(int stateId)
    {
        // Runs parallel to the names in GetStateName, holding each prefecture id's area number.
        // Areas are not contiguous in id order: 山梨 (19) sits among 北信越 ids but maps to 3, 関東.
        int[] areas = { 0, 1, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 3, 4, 5, 5, 5, 5,
            6, 6, 6, 6, 6, 6, 7, 7, 7, 7, 7, 8, 8, 8, 8, 9, 9, 9, 9, 9, 9, 9, 9 };
        return areas[stateId];
    }

    public static string GetAreaName(int stateId)
    {
        string[] names = { "", "北海道", "東北", "関東", "北信越", "東海", "近畿", "中国", "四国", "九州" };
        // stateId 0 maps to area 0 and so yields the empty name.
        return names[GetArea(stateId)];
    }
}
