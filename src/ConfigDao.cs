/*
 * Keeps ConfigData in one JSON file. SaveConfig writes the singleton's settings under Config and
 * the advice flags under AdviceFlags, and LoadConfig reads those same two names back into the same
 * objects.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// 設定の読み書き（persistentDataPath/config.json）
/// </summary>
public class ConfigDao
{
    private const string FILE_NAME = "config.json";

    private string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }

    /// <summary>
    /// 保存された設定とアドバイス済みフラグを読み込む。保存がなければfalse
    /// </summary>
    public bool LoadConfig()
    {
        if (!File.Exists(GetPath()))
            return false;

        JObject saved = JObject.Parse(File.ReadAllText(GetPath()));
        // PopulateObject overwrites only the properties that the saved JSON names, so a setting
        // missing from the file keeps its current value.
        JsonConvert.PopulateObject(saved["Config"].ToString(), ConfigData.Instance);
        foreach (KeyValuePair<ConfigData.AdviceKey, bool> flag in saved["AdviceFlags"].ToObject<Dictionary<ConfigData.AdviceKey, bool>>())
            ConfigData.PutAdviceFlag(flag.Key, flag.Value);
        return true;
    }

    /// <summary>
    /// 設定とアドバイス済みフラグを保存する
    /// </summary>
    public void SaveConfig()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // Json.NET writes only instance properties, so the static ScreenStatus table and the icon
        // switches are not saved.
        var saved = new { Config = ConfigData.Instance, AdviceFlags = ConfigData.AdviceFlags };
        File.WriteAllText(GetPath(), JsonConvert.SerializeObject(saved, Formatting.Indented));
    }
}
