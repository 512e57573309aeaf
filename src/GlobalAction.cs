using UnityEngine;
using System.Collections;

/// <summary>
/// GlobalAction を纏めた定義
/// </summary>
public class GlobalAction : MonoBehaviour
{
	/// <summary>キー ロック中か(全ボタン共通)</summary>
	static bool		p_isLocked		= false;

	/// <summary>最後にかけたロックの番号</summary>
	static int		p_lockId		= 0;

	/// <summary>
	/// インスタンスを取得
	/// </summary>
	static GlobalAction instance
	{
		get
		{
			if(p_instance == null)
			{
				p_instance = FindObjectOfType<GlobalAction>();
				if(p_instance == null)
				{
					p_instance = new GameObject("GlobalAction", typeof(GlobalAction)).GetComponent<GlobalAction>();
				}
			}
			return p_instance;
		}
	}

	/// <summary>
	/// 決定時のキー ロックをセット
	/// </summary>
	/// <param name="durtime">ロック時間</param>
	public static void SetKeyLock(float durtime=0.3f)
	{
		instance.StartCoroutine(DoLock(durtime));
	}

	/// <summary>
	/// 決定時のキー ロックをセット
	/// </summary>
	static IEnumerator DoLock(float durtime)
	{
		int id = ++p_lockId;
		p_isLocked = true;
		yield return new WaitForSeconds(durtime);
		if(id == p_lockId)
		{
			p_isLocked = false;
		}
	}

	/// <summary>ロック中か</summary>
	public static bool IsKeyLock()
	{
		return p_isLocked;
	}

	/// <summary>
	/// 決定時のキー ロックをクリア
	/// </summary>
	public static void ClearDecideKey()
	{
		instance.StopAllCoroutines();
		p_isLocked = false;
	}

	/// <summary>インスタンス</summary>
	static GlobalAction p_instance = null;
}
