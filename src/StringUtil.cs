/// <summary>
/// 文字列の補助
/// </summary>
public static class StringUtil
{
    /// <summary>
    /// maxLine 行を超える分の行を省く
    /// </summary>
    public static string OmitString(string str, int maxLine)
    {
        // Starting at -1 makes the first search begin at position 0.
        int index = -1;
        for (int i = 0; i < maxLine; i++)
        {
            index = str.IndexOf('\n', index + 1);
            if (index < 0)
            {
                return str;
            }
        }
        // The result ends just after the maxLine-th newline: "a\nb\nc" with maxLine 1 gives "a\n".
        // A maxLine of 0 gives "".
        return str.Substring(0, index + 1);
    }
}
