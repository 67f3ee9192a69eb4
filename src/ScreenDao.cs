using System;

/// <summary>
/// 画面の状態（ConfigData.ScreenStatus）の読み込み
/// </summary>
public class ScreenDao
{
    public void LoadScreen()
    {
        throw new NotImplementedException("issue #5");
    }
}
