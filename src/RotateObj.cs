/*
 * Spins the object in fixed steps while bRotate is set, for example as a busy indicator.
 */
using UnityEngine;

public class RotateObj : MonoBehaviour
{
    public bool bRotate = false;
    public float rotateInterval = 45f;
    private float timeInterval = 0.05f;
    private float lastRotateTime = 0f;

	void Start()
    {
	
	}

    void FixedUpdate()
    {
        if (!bRotate)
            return;
        // With 45 degrees per step and at least 0.05 s between steps, one full turn takes eight
        // steps.
        if ((Time.time - lastRotateTime) > timeInterval) {
            lastRotateTime = Time.time;
            transform.localEulerAngles -= new Vector3(0, 0, rotateInterval);
        }
    }
}
