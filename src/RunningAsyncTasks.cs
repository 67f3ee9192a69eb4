using System;

/// <summary>
/// 実行中の非同期処理
/// </summary>
public class RunningAsyncTasks
{
    public static RunningAsyncTasks Instance
    {
        get { throw new NotImplementedException("issue #7"); }
    }

    /// <summary>
    /// 実行中の処理が終わったら、beforeLoadを呼んでシーンを読み込む
    /// </summary>
    public void CheckAwaitLoadScene(string sceneName, Action beforeLoad)
    {
        throw new NotImplementedException("issue #7");
    }
}
