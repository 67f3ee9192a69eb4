/*
 * Holds the scene's confirmation dialog and exposes it read-only to other scripts.
 */
using UnityEngine;

/// <summary>
/// シーンの確認ダイアログを持つ
/// </summary>
public class Main : MonoBehaviour
{
    [SerializeField] private ModalPanel modalPanel = default;

    public ModalPanel ModalPanel
    {
        get { return modalPanel; }
    }
}
