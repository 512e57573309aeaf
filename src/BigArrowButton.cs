/*
 * Animates left and right arrow presses and reports them to the parent. A press plays the cursor
 * sound and starts a coroutine. The coroutine disables the BoxCollider, pushes the object 26 units
 * outward and shrinks it to 95% over 1/15 s, and sends the direction to the parent. It then eases
 * the object back and re-enables the collider about 0.13 s after the press.
 */
using UnityEngine;
using System.Collections;

public class BigArrowButton : MonoBehaviour
{
    public BigArrowButton()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    public void PressedArrowLeft()
    {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
        StartCoroutine(LeftArrowAnimation());
    }
    IEnumerator LeftArrowAnimation()
    {
        // The collider stays off for the whole bounce, so further clicks cannot start overlapping
        // tweens.
        if (transform.GetComponent<BoxCollider>() != null)
            transform.GetComponent<BoxCollider>().enabled = false;

        TweenPosition.Begin(gameObject, 1f / 15f, new Vector3(-916f, 0f, 0f));
        TweenScale.Begin(gameObject, 1f / 15f, Vector3.one * 0.95f);
        yield return new WaitForSeconds(1f / 15f);

        // Direction 0 means left and 1 means right, and it is sent only after the press-in step
        // ends.
        SendAction(0);
        TweenPosition.Begin(gameObject, 1f / 15f, new Vector3(-890f, 0f, 0f));
        TweenScale.Begin(gameObject, 1f / 15f, Vector3.one);
        yield return new WaitForSeconds(0.06f);
        if (transform.GetComponent<BoxCollider>() != null)
            transform.GetComponent<BoxCollider>().enabled = true;
    }

    public void PressedArrowRight()
    {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
        StartCoroutine(RightArrowAnimation());
    }
    IEnumerator RightArrowAnimation()
    {
        if (transform.GetComponent<BoxCollider>() != null)
            transform.GetComponent<BoxCollider>().enabled = false;

        // Rest position is x=906, so 932 pushes the arrow 26 units right, mirroring the left
        // arrow's -916 against -890.
        TweenPosition.Begin(gameObject, 1f / 15f, new Vector3(932f, 0f, 0f));
        TweenScale.Begin(gameObject, 1f / 15f, Vector3.one * 0.95f);
        yield return new WaitForSeconds(1f / 15f);

        SendAction(1);
        TweenPosition.Begin(gameObject, 1f / 15f, new Vector3(906f, 0f, 0f));
        TweenScale.Begin(gameObject, 1f / 15f, Vector3.one);
        yield return new WaitForSeconds(0.06f);
        if (transform.GetComponent<BoxCollider>() != null)
            transform.GetComponent<BoxCollider>().enabled = true;
    }

    public void SendAction(int direction)
    {
        // The object must have a parent, and a component there is expected to handle
        // OnClickedBigArrow.
        transform.parent.SendMessage("OnClickedBigArrow", direction);
    }
}
