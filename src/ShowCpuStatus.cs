/*
 * Fades the thinking indicator in and out with the AnimationSolver. Show and hide use mirrored
 * positions and alpha values.
 */
using UnityEngine;

public class ShowCpuStatus : MonoBehaviour
{
    public Transform rotateRoot;

	void Start()
    {
		if (gameObject.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}

        // Starts invisible, so the indicator shows only after ShowCpuThinking.
        gameObject.GetComponent<UIWidget>().alpha = 0f;
	}

    public void ShowCpuThinking()
    {
        // Uses the same y of -29 as HideCpuThinking, with x and alpha reversed, so the two calls
        // undo each other.
        gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.1f, new Vector3(1200, -29, 0f), new Vector3(750, -29, 0f), 0f, 1f);
    }
    public void HideCpuThinking()
    {
        gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.1f, new Vector3(750f,-29, 0f), new Vector3(1200, -29, 0f), 1f, 0f);
    }
}
