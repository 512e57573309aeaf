/// <summary>
/// 詰将棋のボタン（ControlButton_Root.vsTumeBtns）の番号：0 選択、1 次へ、2 戻る
/// </summary>
public enum TR_BUTTON_INDEX
{
	NEXT = 1,
	BACK = 2
}
