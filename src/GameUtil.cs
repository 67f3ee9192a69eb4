using System;
using System.Collections.Generic;

/// <summary>
/// 選手まわりの補助
/// </summary>
public static class GameUtil
{
    public static void CheckEscapeSlump(Player player, bool flag)
    {
        throw new NotImplementedException("issue #3");
    }

    public static List<Player> CheckEscapeSlump(List<Player> players, bool flag)
    {
        throw new NotImplementedException("issue #3");
    }

    public static List<Player> CreateTmpPlayerList()
    {
        throw new NotImplementedException("issue #3");
    }
}
