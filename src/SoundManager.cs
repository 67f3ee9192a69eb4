using UnityEngine;

/// <summary>
/// BGMのオブジェクトに付けて、どのシーンの曲を鳴らしているかを持つ
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum SceneCategory
    {
        StartScene,
        TrainingScene
    }

    public SceneCategory BgmSceneCategory { get; set; }

    private void Awake()
    {
        // The training scene keeps playing through StartSceneScript.Instance.AudioBgm.
        DontDestroyOnLoad(gameObject);
    }
}
