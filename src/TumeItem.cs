/*
 * Keeps a focus flag and forwards each focus change to this object's AnimationSolver.
 */
using UnityEngine;

public class TumeItem : MonoBehaviour
{
	private bool m_bFocus;

	/// <summary>
	/// Adds the AnimationSolver if it is missing; calling SetFocus before Start would find none.
	/// </summary>
	private void Start()
	{
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}
	}

	public void SetFocus(bool bFocus)
	{
		m_bFocus = bFocus;
		if (m_bFocus == true)
		{
			transform.GetComponent<AnimationSolver>().SetFocus();
		}
		else
		{
			transform.GetComponent<AnimationSolver>().LooseFocus();
		}
	}
}
