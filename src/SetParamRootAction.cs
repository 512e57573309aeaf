/*
 * Keeps one selected item among this object's children, each of which carries an
 * IndivSetItemAction. Awake caches the children, and SelectSetParm marks the match selected and
 * the rest deselected. When the item is on the visible page of the settings tab being shown,
 * SelectSetParm also tells the parent to move its focus. ActiveRoot sets the root's visibility and
 * reselects a default item.
 */
using UnityEngine;

public class SetParamRootAction : MonoBehaviour
{
	public GameObject[] setParams;

	private void Awake()
	{
		setParams = new GameObject[base.transform.childCount];
		for (int i = 0; i < base.transform.childCount; i++)
		{
			setParams[i] = base.transform.GetChild(i).gameObject;
		}
	}

	/// <summary>
	/// The matching child's name must be "SetParam_" followed by a number. "SetParam_6" gives index
	/// 5, which is page 1 both for the option tab (4 items per page) and for the rule tabs (3 per
	/// page).
	/// </summary>
	public void SelectSetParm(GameObject obj)
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{

			if (setParams[i].name == obj.name)
			{
                setParams[i].GetComponent<IndivSetItemAction>().Selected();

                var idx = int.Parse(obj.name.Substring("SetParam_".Length)) - 1;
                // Tabs are tried in order, and the first fully visible one sets the page size.
                if(OptionTab.ME != null && OptionTab.ME.gameObject.transform.parent.GetComponent<UIPanel>().alpha == 1f) 
                {
                    if (OptionTab.ME != null && OptionTab.ME.curActivePageNum == (idx / 4)) 
                    {
						// The parent gets the zero-based index for the focus texture and the
						// one-based index for the selection.
						base.transform.parent.SendMessage ("ChangeFoucsTexture", idx);
						base.transform.parent.SendMessage ("SetCurrentSelectedItemIdx", idx + 1);
					}
				} 
				else if (RuleSetTabPVC.Instance != null && RuleSetTabPVC.Instance.gameObject.GetComponent<UIWidget>().alpha == 1f) 
				{
					if (RuleSetTabPVC.Instance.curActivePageNum == (idx / 3)) {
						base.transform.parent.SendMessage ("ChangeFoucsTexture", idx);
						base.transform.parent.SendMessage ("SetCurrentSelectedItemIdx", idx + 1);
					}
				} 
				else if (RuleSetTabPVP.Instance != null && RuleSetTabPVP.Instance.gameObject.GetComponent<UIWidget>().alpha == 1f) 
				{
					if (RuleSetTabPVP.Instance.curActivePageNum == (idx / 3)) {
						base.transform.parent.SendMessage ("ChangeFoucsTexture", idx);
						base.transform.parent.SendMessage ("SetCurrentSelectedItemIdx", idx + 1);
					}
				} 
				else if (DojoRuleTab.Instance != null && DojoRuleTab.Instance.gameObject.GetComponent<UIWidget>().alpha == 1f) 
				{
					if (DojoRuleTab.Instance.curActivePageNum == (idx / 3)) {
						base.transform.parent.SendMessage ("ChangeFoucsTexture", idx);
						base.transform.parent.SendMessage ("SetCurrentSelectedItemIdx", idx + 1);
					}
				}
			}
            else
			{
				setParams[i].GetComponent<IndivSetItemAction>().DeSelected();
			}
		}
	}

	/// <summary>
	/// Sets the alpha, then reselects the default whatever the alpha is: the second child for Root0
	/// under RuleTab, otherwise the first.
	/// </summary>
	public void ActiveRoot(int alpha)
	{
		base.transform.GetComponent<UIWidget>().alpha = alpha;
		if (alpha == 1f)
		{
			if (base.gameObject.name == "Root0" && base.transform.parent.name == "RuleTab") 
			{
				this.SelectSetParm(setParams[1]);
			} 
			else 
			{
				this.SelectSetParm(setParams[0]);
			}
		} 
		else 
		{
			if (base.gameObject.name == "Root0" && base.transform.parent.name == "RuleTab") 
			{
				this.SelectSetParm(setParams[1]);
			} 
			else 
			{
				this.SelectSetParm(setParams[0]);
			}
		}
	}
}
