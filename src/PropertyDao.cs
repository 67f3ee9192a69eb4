using System;

/// <summary>
/// 保存されたプロパティの読み込み
/// </summary>
public class PropertyDao
{
    /// <summary>
    /// 保存されたシェアウェアキー（なければ空文字）
    /// </summary>
    public string LoadShareKey()
    {
        throw new NotImplementedException("issue #5");
    }
}
