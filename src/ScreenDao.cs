/*
 * Saves ConfigData.ScreenStatus as a JSON dictionary and loads it back. Loading merges the saved
 * keys into the existing dictionary, so keys missing from the file keep their current values. If
 * the file does not exist, the dictionary is left unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 画面の状態（ConfigData.ScreenStatus）の読み書き（persistentDataPath/screen.json）
/// </summary>
public class ScreenDao
{
    private const string FILE_NAME = "screen.json";

    private string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }

    public void LoadScreen()
    {
        if (!File.Exists(GetPath()))
        {
            return;
        }
        var saved = JsonConvert.DeserializeObject<Dictionary<ConfigData.ScreenUIKey, int>>(File.ReadAllText(GetPath()));
        foreach (KeyValuePair<ConfigData.ScreenUIKey, int> status in saved)
        {
            ConfigData.ScreenStatus[status.Key] = status.Value;
        }
    }

    /// <summary>
    /// メモリ上の画面の状態を保存する（セーブ・設定の保存時）
    /// </summary>
    public void SaveScreen()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(), JsonConvert.SerializeObject(ConfigData.ScreenStatus));
    }
}
