/*
 * Stores the full player list of the current game as JSON in a file under
 * Application.persistentDataPath, using the same serializer settings as the saved game. Loading
 * overlays the live own players on the saved list by Id. Saved-only players keep their stored
 * copies, while current members are the GameData objects themselves.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SaveData;
using UnityEngine;

/// <summary>
/// 今のゲームの全選手の読み書き（persistentDataPath/tmp_players.json）。部員はGameDataが持ち、
/// 夏に引退した3年生などはここにだけ残る
/// </summary>
public class PlayerDao
{
    private const string FILE_NAME = "tmp_players.json";

    private string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, FILE_NAME);
    }

    /// <summary>
    /// 保存した全選手に、今の部員（GameDataの選手そのもの）を重ねたもの
    /// </summary>
    public List<Player> LoadTmpMyAllPlayers()
    {
        List<Player> players = new List<Player>();
        if (File.Exists(GetPath()))
        {
            players = JsonConvert.DeserializeObject<List<Player>>(File.ReadAllText(GetPath()), SavedGame.Settings);
        }
        foreach (Player player in GameData.GetMyPlayers())
        {
            int index = players.FindIndex(p => p.Id == player.Id);
            if (index >= 0)
            {
                // Puts the live object in place of the stored copy, so changes made through these
                // entries affect GameData's players.
                players[index] = player;
            }
            else
            {
                players.Add(player);
            }
        }
        return players;
    }

    /// <summary>
    /// 全選手として保存する
    /// </summary>
    public void SaveTmpMyAllPlayers(List<Player> players, bool isSave)
    {
        // CreateDirectory does nothing if the folder exists, and WriteAllText overwrites the whole
        // file.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(), JsonConvert.SerializeObject(players, SavedGame.Settings));
    }
}
