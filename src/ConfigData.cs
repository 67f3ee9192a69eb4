/*
 * Holds the settings as one lazily created instance whose constructor applies the defaults. Beside
 * it are static tables: the advice flags, which the static constructor fills with false for every
 * AdviceKey and which are read and written through GetAdviceFlag and PutAdviceFlag, and a
 * screen-state table with its icon switches.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 設定データ（音・チュートリアル・アドバイス）
/// </summary>
public class ConfigData
{
    /// <summary>
    /// 初回だけ出すアドバイスの種類
    /// </summary>
    public enum AdviceKey
    {
        /// <summary>
        /// ConfigDao saves these members as the keys of the AdviceFlags dictionary.
        /// </summary>
        Bant,
        Character,
        Cooporate,
        Energy,
        GameEnergy,
        GrowInGame,
        IconHeart,
        IconMotivation,
        Leader,
        LoadTraining,
        MultiSelect,
        Popular,
        PublicPrivate,
        Rusty,
        SpecialGrowing,
        SpecialTraining,
        TrainBreakingBall,
        TrainingGame,
        TrainingInfo,
        TrainingInfoButton
    }

    /// <summary>
    /// 覚えておく画面の状態
    /// </summary>
    public enum ScreenUIKey
    {
        TimeAddRange
    }

    private static ConfigData instance;

    /// <summary>
    /// インスタンスのgetter（初回に作成）
    /// </summary>
    public static ConfigData Instance
    {
        get
        {
            if (instance == null)
                instance = new ConfigData();
            return instance;
        }
    }

    // Every key is present from the start, because callers index the dictionary directly.
    public static Dictionary<AdviceKey, bool> AdviceFlags { get; } = new Dictionary<AdviceKey, bool>();
    /// <summary>
    /// Starts empty, unlike AdviceFlags, so a key has to be stored before it is read by index.
    /// </summary>
    public static Dictionary<ScreenUIKey, int> ScreenStatus { get; } = new Dictionary<ScreenUIKey, int>();
    // Off at first: turning an icon on shows its advice the first time.
    public static bool IsShowHeartMatch { get; set; } = false;
    public static bool IsShowMotivation { get; set; } = false;

    public bool MasterOn { get; set; }
    public bool MusicOn { get; set; }
    public bool SoundOn { get; set; }
    /// <summary>0-100</summary>
    public int MusicVolume { get; set; }
    /// <summary>0-100</summary>
    public int SoundVolume { get; set; }
    public bool TutorialOn { get; set; }
    public bool AdviceOn { get; set; }

    static ConfigData()
    {
        // Every enum member gets an entry here, which is what lets GetAdviceFlag index the
        // dictionary without a missing key.
        foreach (AdviceKey key in Enum.GetValues(typeof(AdviceKey)))
            AdviceFlags.Add(key, false);
    }

    private ConfigData()
    {
        // A fresh instance therefore begins with every switch on and both volumes at 50.
        ToDafault();
    }

    /// <summary>
    /// 初期設定に戻す
    /// </summary>
    public void ToDafault()
    {
        // Resets only the instance settings; the static advice flags and the screen state are left
        // as they are.
        MasterOn = true;
        MusicOn = true;
        SoundOn = true;
        MusicVolume = 50;
        SoundVolume = 50;
        TutorialOn = true;
        AdviceOn = true;
    }

    public static bool GetAdviceFlag(AdviceKey key)
    {
        return AdviceFlags[key];
    }

    public static void PutAdviceFlag(AdviceKey key, bool value)
    {
        AdviceFlags[key] = value;
    }
}
