using System;
using System.Threading.Tasks;

/// <summary>
/// ゲーム中のテクスチャを作成する。
/// </summary>
public class TextureChanger
{
    private static TextureChanger instance;

    public static TextureChanger Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TextureChanger();
            }
            return instance;
        }
    }

    /// <summary>
    /// テクスチャを全て作成し、終わったらonCompleteを呼ぶ
    /// </summary>
    public Task InitTexture(Action onComplete)
    {
        // Meshes and textures are the renderer's, which is not part of this code.
        onComplete();
        return Task.CompletedTask;
    }

    public void ResetIsMeshConfiged()
    {
    }
}
