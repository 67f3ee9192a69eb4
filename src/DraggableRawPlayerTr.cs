/*
 * Drives one draggable player row. The setters fill the row's child Text objects, found by name.
 * Selecting this row first has the scene script clear the other rows. The drag handlers remember
 * the row's parent when a drag starts, move the row with the pointer, and on release ask the
 * DropFieldScript above that old parent to rearrange.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Training
{
    /// <summary>
    /// ドラッグできる選手の行（名前、守備位置、体力、やる気、リーダーとの相性、選択）
    /// </summary>
    public class DraggableRawPlayerTr : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Indexed by position 1 to 9; index 0 is blank.
        /// </summary>
        private static readonly string[] POSITION_NAMES = { "", "投", "捕", "一", "二", "三", "遊", "左", "中", "右" };
        private static readonly Color COLOR_INJURY = new Color(1f, 0.2f, 0.2f);
        private static readonly Color COLOR_SABOTAGE = new Color(0.5f, 0.5f, 0.5f);
        private static readonly Color COLOR_GOOD = new Color(1f, 0.2f, 0.3f);  // 赤いハート
        private static readonly Color COLOR_BAD = new Color(0.2f, 0.4f, 1f);   // 青いハート
        private static readonly Color[] POSITION_COLORS =
        {
            Color.white,
            new Color(1f, 0.4f, 0.4f),   // 投手
            new Color(0.4f, 0.6f, 1f),   // 捕手
            new Color(0.4f, 0.9f, 0.4f), // 内野
            new Color(0.9f, 0.8f, 0.3f), // 外野
        };

        /// <summary>
        /// Holds a value only between OnBeginDrag and OnEndDrag.
        /// </summary>
        private Transform contentBeforeDrag;

        public Player Player { get; set; }

        public void SetDisplayName(string name)
        {
            GetText("Name").text = name;
        }

        /// <summary>
        /// 怪我は赤、休部中は灰色
        /// </summary>
        public void SetColorDisplayName(bool isInjury, bool isSabotage)
        {
            GetText("Name").color = isInjury ? COLOR_INJURY : isSabotage ? COLOR_SABOTAGE : Color.white;
        }

        public void SetPositionColor(int position)
        {
            Text text = GetText("Position");
            text.text = position > 0 && position < POSITION_NAMES.Length ? POSITION_NAMES[position] : "";
            // Positions 1 and 2 keep their own colours, 3 to 6 share the infield colour, 7 to 9
            // share the outfield colour, and anything else is white; for example, position 5 picks
            // index 3.
            text.color = POSITION_COLORS[position <= 0 || position > 9 ? 0 : position <= 2 ? position : position <= 6 ? 3 : 4];
        }

        public void SetVitality(int energy, int toughness)
        {
            GetText("Vitality").text = "体力" + energy + "/" + toughness;
        }

        /// <summary>
        /// リーダーとの相性（リーダー無しなら表示なし）
        /// </summary>
        public void SetLeadersMatch(Person leader)
        {
            Text text = GetText("IconHeart");
            if (leader == null)
            {
                text.text = "";
                return;
            }
            int match = GameCalculateUtil.GetLeadMatching(leader, Player);
            // A positive match shows that many filled red hearts. Zero or below shows -match
            // hollow blue hearts, so a match of zero leaves the text empty.
            text.text = match > 0 ? new string('♥', match) : new string('♡', -match);
            text.color = match > 0 ? COLOR_GOOD : COLOR_BAD;
        }

        /// <summary>
        /// isOthersDeselected: 他の行の選択は外してある（DeselectRawPlayers から）
        /// </summary>
        public void SetSelected(bool isSelected, bool isOthersDeselected)
        {
            // Only a selection made with isOthersDeselected false asks the scene to clear the
            // other rows; passing true skips that call.
            if (isSelected && !isOthersDeselected)
            {
                TrainingSceneScript.Instance.DeselectRawPlayers();
            }
            Text text = GetText("Selected");
            text.text = "選択中";
            text.gameObject.SetActive(isSelected);
        }

        /// <summary>
        /// 行をタッチすると選択して、選手の情報ダイアログを開く（投手は投手用）
        /// </summary>
        public void OnClick()
        {
            SetSelected(true, false);
            // TrainingPosition 1 opens the pitcher view; any other position opens the fielder
            // view.
            PanePlayerDialogs.Instance.ShowDialog(Player, true, Player.TrainingPosition == 1 ? PanePlayerDialogMode.PITCHER : PanePlayerDialogMode.FIELDER, null, true);
        }

        public void ResetMotivation()
        {
            GetText("IconMotivation").text = "やる気" + Player.Motivation;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            contentBeforeDrag = transform.parent;
        }

        public void OnDrag(PointerEventData eventData)
        {
            transform.position = eventData.position;
        }

        /// <summary>
        /// 落とされた場所が無ければ元の場所へ戻り、あれば元の場所を詰める
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (contentBeforeDrag != null)
            {
                // The old parent's grandparent must hold a DropFieldScript. Arrange runs whether
                // or not a drop target took the row, and in HostSession.Drag the drop handler has
                // already run by this point.
                contentBeforeDrag.parent.parent.GetComponent<DropFieldScript>().Arrange(true);
            }
            contentBeforeDrag = null;
        }

        private Text GetText(string childName)
        {
            // If no child has this name, Find returns null and the GetComponent call throws.
            return transform.Find(childName).GetComponent<Text>();
        }
    }
}
