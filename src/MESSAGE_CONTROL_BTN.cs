/// <summary>
/// MessageControl のボタン番号（はい/いいえ の2択、OK の1択）
/// </summary>
public enum MESSAGE_CONTROL_BTN
{
	YES = 0,
	NO = 1,
	OK = 0
}
