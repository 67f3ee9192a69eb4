using System;
using UnityEngine;

/// <summary>
/// セーブ・ロードのファイル画面
/// </summary>
public class PaneFileScript : MonoBehaviour
{
    public void Show()
    {
        throw new NotImplementedException("issue #5");
    }

    public void InitSaveMode()
    {
        throw new NotImplementedException("issue #5");
    }

    public void InitLoadMode()
    {
        throw new NotImplementedException("issue #5");
    }

    public void InitTrainLoadMode()
    {
        throw new NotImplementedException("issue #5");
    }
}
