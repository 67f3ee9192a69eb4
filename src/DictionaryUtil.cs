/*
 * Static insert-or-update helpers: Put overwrites an existing int value, while Add appends the new
 * string to the player's existing text instead of replacing it.
 */
using System.Collections.Generic;

public class DictionaryUtil
{
    public static void Put(Dictionary<int, int> dic, int key, int value)
    {
        if (dic.ContainsKey(key))
            dic[key] = value;
        else
            dic.Add(key, value);
    }

    public static void Add(Dictionary<Player, string> dic, Player key, string value)
    {
        if (dic.ContainsKey(key))
            dic[key] = dic[key] + value;
        else
            dic.Add(key, value);
    }
}
