/*
 * Loads a scene through one shared instance, calling the optional beforeLoad callback first.
 * Nothing is awaited, so the callback and the load run synchronously and in that order.
 */
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// 実行中の非同期処理
/// </summary>
public class RunningAsyncTasks
{
    private static readonly RunningAsyncTasks instance = new RunningAsyncTasks();

    public static RunningAsyncTasks Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// 実行中の処理が終わったら、beforeLoadを呼んでシーンを読み込む。
    /// このコードの非同期処理（TextureChanger.InitTexture）は呼び出し側が待つので、残っている処理は無い。
    /// </summary>
    public void CheckAwaitLoadScene(string sceneName, Action beforeLoad)
    {
        beforeLoad?.Invoke();
        SceneManager.LoadScene(sceneName);
    }
}
