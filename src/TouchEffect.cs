/*
 * Removes its own GameObject half a second after it starts.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
	private void Start()
	{
		Destroy(this.gameObject, 0.5f);
	}
}
