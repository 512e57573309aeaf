/// <summary>
/// MessageControl のボタン押下を受け取る側のインターフェース
/// </summary>
public interface MessageControlEvent
{
	void OnClick_MessageControl(int nPanelID, int btnIndex);
}
