using UnityEngine;

/// <summary>
/// 記録画面（このコードには含まれない）
/// </summary>
public class RecordSceneScript : MonoBehaviour
{
    public enum Mode
    {
    }
}
