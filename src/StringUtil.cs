/// <summary>
/// 文字列の補助
/// </summary>
public static class StringUtil
{
    /// <summary>
    /// length 文字を超える分を切り捨てる
    /// </summary>
    public static string OmitString(string str, int length)
    {
        return str.Length > length ? str.Substring(0, length) : str;
    }
}
