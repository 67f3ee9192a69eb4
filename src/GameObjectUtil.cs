/*
 * Removes all children of a given transform.
 */
using UnityEngine;

public static class GameObjectUtil
{
    /// <summary>
    /// 子を全て破棄する（破棄はフレームの終わり）
    /// </summary>
    public static void ClearListChild(Transform parent)
    {
        // The count is read once, and Destroy is deferred to the end of the frame, so the children
        // stay in place and index i stays valid throughout the loop.
        for (int i = 0, n = parent.childCount; i < n; i++)
        {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
    }
}
