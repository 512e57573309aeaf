/// <summary>
/// 詰将棋の対局設定：先手（1P = nFirstPlayer 0）と CPU の強さ（レベル 0～15 の中ほど）
/// </summary>
public enum MENU_SELECT_TYPE
{
	SELECT_1P = 0,
	SELECT_LV_NORMAL = 9
}
