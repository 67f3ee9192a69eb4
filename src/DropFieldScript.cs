/*
 * Handles drops of player rows onto either the rest list or a practice-place list. The dropped row
 * is moved under this list's Viewport/Content, and the player's plan for the day being edited
 * (TrainingSceneScript.OperateDay) is set to this place or cleared. The list is then re-sorted by
 * the roster order from GameData.GetMyPlayers. GetPlaceId decides between place and rest list by
 * checking whether the list's parent is one of the scene's place panes.
 */
using System.Collections.Generic;
using System.Linq;
using Training;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 選手を置く場所（休養リスト "Panel/ScrollRest" か練習場所の "ScrollTrain"）
/// </summary>
public class DropFieldScript : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// 練習場所のペイン（paneTrainPlaceRTfs）の子なら場所ID（1～）、そうでなければ0
    /// </summary>
    public static int GetPlaceId(Transform child)
    {
        // IndexOf gives -1 when the parent is not a place pane, so the +1 turns that into 0; a
        // parent at index 2 of PaneTrainPlaceRTfs gives place 3.
        return System.Array.IndexOf(TrainingSceneScript.Instance.PaneTrainPlaceRTfs, child.parent) + 1;
    }

    /// <summary>
    /// 行を選手一覧の順に並べる（isRefresh でなければ先頭へスクロール）
    /// </summary>
    public void Arrange(bool isRefresh)
    {
        Transform content = transform.Find("Viewport/Content");
        List<Player> players = GameData.GetMyPlayers();
        // Rows whose player is not in the roster get index -1 and sort first; OrderBy is stable,
        // so ties keep their current order.
        List<DraggableRawPlayerTr> raws = Enumerable.Range(0, content.childCount)
            .Select(i => content.GetChild(i).GetComponent<DraggableRawPlayerTr>())
            .OrderBy(raw => players.IndexOf(raw.Player)).ToList();
        foreach (DraggableRawPlayerTr raw in raws)
        {
            raw.transform.SetParent(content);
        }
        if (!isRefresh)
        {
            // 1 is the top of a vertical ScrollRect; a refresh after a drop passes true and keeps
            // the current scroll position.
            GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
        }
    }

    /// <summary>
    /// 落とされた選手をここへ移し、編集中の日の練習場所にする（休養リストなら外す）
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        // Anything dragged that is not a player row is ignored.
        DraggableRawPlayerTr raw = eventData.pointerDrag == null ? null : eventData.pointerDrag.GetComponents<DraggableRawPlayerTr>().FirstOrDefault();
        if (raw == null)
        {
            return;
        }
        TrainingSceneScript scene = TrainingSceneScript.Instance;
        int placeId = GetPlaceId(transform);
        // The row is moved before the plan change and the re-sort, so Arrange already finds it
        // among this list's children.
        raw.transform.SetParent(transform.Find("Viewport/Content"));
        if (placeId > 0)
        {
            raw.Player.TrainingDic[scene.OperateDay] = placeId;
            scene.SetLeaderData(placeId);
        }
        else
        {
            // Removing a day that has no entry does not throw for a Dictionary; the row also drops
            // its leader match.
            raw.Player.TrainingDic.Remove(scene.OperateDay);
            raw.SetLeadersMatch(null);
        }
        Arrange(true);

        // チュートリアル：全員を練習場所に移したらリーダーの説明へ
        if (GameData.IsTutorialWaiting && GameData.TutorialPhase == 2
            && scene.transform.Find("Panel/ScrollRest/Viewport/Content").childCount == 0)
        {
            GameData.TutorialPhase++;
            GameData.IsTutorialWaiting = false;
        }
    }
}
