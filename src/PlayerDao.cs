using System;
using System.Collections.Generic;

/// <summary>
/// 選手データの読み書き
/// </summary>
public class PlayerDao
{
    public List<Player> LoadTmpMyAllPlayers()
    {
        throw new NotImplementedException("issue #5");
    }

    public void SaveTmpMyAllPlayers(List<Player> players, bool isSave)
    {
        throw new NotImplementedException("issue #5");
    }
}
