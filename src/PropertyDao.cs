/*
 * Reads the ShareKey value from a JSON property file under persistentDataPath, and returns an
 * empty string when the file or the key is missing.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// 保存されたプロパティの読み込み（persistentDataPath/property.json）
/// </summary>
public class PropertyDao
{
    private const string FILE_NAME = "property.json";

    /// <summary>
    /// 保存されたシェアウェアキー（なければ空文字）
    /// </summary>
    public string LoadShareKey()
    {
        string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
        if (!File.Exists(path))
        {
            return "";
        }
        // A missing key gives a null token, the cast then yields null, and ?? turns that into "".
        return (string)JObject.Parse(File.ReadAllText(path))["ShareKey"] ?? "";
    }
}
