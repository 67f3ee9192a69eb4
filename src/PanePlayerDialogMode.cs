/// <summary>
/// 選手ダイアログの表示モード
/// </summary>
public enum PanePlayerDialogMode
{
    FIELDER,
    PITCHER
}
