using System;
using System.Threading.Tasks;

/// <summary>
/// ゲーム中のテクスチャを作成する。
/// Rendering is not part of this code: there is no renderer, so making the textures only
/// records that they are made.
/// </summary>
public class TextureChanger
{
    private static TextureChanger instance;
    private bool isTextureCreated = false;
    private bool isMeshConfiged = false;

    public static TextureChanger Instance
    {
        get
        {
            if (instance == null)
                instance = new TextureChanger();
            return instance;
        }
    }

    /// <summary>
    /// テクスチャを全て作成し、終わったらonCompleteを呼ぶ
    /// </summary>
    public Task InitTexture(Action onComplete)
    {
        isTextureCreated = true;
        onComplete();
        return Task.CompletedTask;
    }

    public void ResetIsMeshConfiged()
    {
        isMeshConfiged = false;
    }
}
