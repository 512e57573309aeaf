/*
 * Shows a settings item as selected by scaling it to full size, or as not selected by scaling it
 * to 95%. HighLight toggles its dark overlay and its arrow colliders together.
 */
using UnityEngine;

/// <summary>
/// インデピ設定画面 コンポーネント
/// </summary>
public class IndivSetItemAction : MonoBehaviour
{
	public bool b_setInitSelectStatus = false;
	public int div = 3;					// グループ化の単位
	public bool ishighLight = true;

	void Start ()
	{
		Init();

		if(b_setInitSelectStatus)
			Selected();
	}

	public void Init()
	{
		// Everything from character 9 onward must be an integer, or Parse throws. For example, a
		// nine-character prefix followed by "4" yields 4.
		int itemNum = int.Parse(transform.name.Substring (9));
		// With div 3, items 1, 4 and 7 start selected because each leaves remainder 1; item 3
		// leaves remainder 0 and starts deselected.
		if(itemNum % div == 1) Selected();
		else DeSelected();
	}

	public void Selected()
	{
		// The tween lasts one sixth of a second.
		TweenScale.Begin(gameObject, 0.16666667f, new Vector3 (1.0f, 1.0f, 1.0f));		// 大きくなるアニメーション再生
	}

	public void DeSelected()
	{
		TweenScale.Begin(gameObject, 0.16666667f, new Vector3 (0.95f, 0.95f, 0.95f));	// 小さくなるアニメーション再生
	}
	
	// 暗い画像とフォーカスを当てアニメーションさせるかを設定
	public void HighLight(bool state)
	{
		if(state){
			transform.Find ("fade").GetComponent<UITexture>().enabled=false;		// フォーカスを当てアニメーション有効
			transform.Find ("ParamArrowL_1").GetComponent<BoxCollider> ().enabled = true;	// 左矢印をクリック可能
			transform.Find ("ParamArrowR_1").GetComponent<BoxCollider> ().enabled = true;	// 右矢印をクリック可能
		}else{
			transform.Find ("fade").GetComponent<UITexture>().enabled=true;			// フォーカスを当てアニメーション無効
			transform.Find ("ParamArrowL_1").GetComponent<BoxCollider> ().enabled = false;	// 左矢印をクリック不可
			transform.Find ("ParamArrowR_1").GetComponent<BoxCollider> ().enabled = false;	// 右矢印をクリック不可
		}
		// Records the state so other code can read whether the item is currently highlighted.
		ishighLight = state;
	}
}
