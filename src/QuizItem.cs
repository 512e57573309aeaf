/*
 * Shows the state of one quiz answer button by changing its image child. Enabling gives full
 * colour, normal scale and a working click collider. Disabling greys and shrinks the image and
 * turns the collider off. Focus switches the image's alpha.
 */
using UnityEngine;
using Game;

public class QuizItem : MonoBehaviour
{
    private bool m_bEnable = false;
    private bool m_bFocus = false;

    public GameObject quizBtnImg;
    public GameObject quizBtnBg;

    private void Awake()
    {

    }

    /// <summary>
    /// Fills any unset reference from the hierarchy: the image is the first child, and the
    /// background is that image's first child.
    /// </summary>
    void CheckObjectIsNull()
    {
        if (quizBtnImg == null)
            quizBtnImg = this.transform.GetChild(0).gameObject;
        if (quizBtnBg == null)
            quizBtnBg = quizBtnImg.transform.GetChild(0).gameObject;
    }

    public void SetEnable(bool bEnable)
    {
        CheckObjectIsNull();

        m_bEnable = bEnable;

        if (m_bEnable)
        {
            quizBtnImg.transform.localScale = Vector3.one;
            quizBtnImg.GetComponent<UITexture>().color = new Color(1, 1, 1);
            this.transform.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            // A disabled button is drawn at 95% scale with half-brightness colour, and clicks no
            // longer reach it.
            quizBtnImg.transform.localScale = Vector3.one * 0.95f;
            quizBtnImg.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f);
            this.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void SetFocus(bool bFocus)
    {
        CheckObjectIsNull();

        m_bFocus = bFocus;

        if (m_bFocus)
            quizBtnImg.GetComponent<UITexture>().alpha = 1f;
        else
            quizBtnImg.GetComponent<UITexture>().alpha = 165f / 255.0f;
    }
}
