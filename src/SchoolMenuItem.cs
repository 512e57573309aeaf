/*
 * Drives one school menu button. It finds its text image, and that image's first child, when they
 * are not assigned, and gives all three objects an AnimationSolver. It then sets the enabled or
 * disabled look and the click collider, while focus effects are handed to the text's
 * AnimationSolver.
 */
using UnityEngine;
using Game;

public class SchoolMenuItem : MonoBehaviour 
{
    private bool m_bEnable = false;
    private bool m_bFocus = false;

    public GameObject menuBtnText;
    public GameObject menuBtnText1;

    private void Awake()
    {

    }

    /// <summary>
    /// Called at the start of both public methods, so either one can be called first. The
    /// AnimationSolver added here is what SetFocus relies on.
    /// </summary>
    void CheckObjectIsNull()
    {
        if (menuBtnText == null)
            menuBtnText = this.transform.GetChild(0).gameObject;
        if (menuBtnText1 == null)
            menuBtnText1 = menuBtnText.transform.GetChild(0).gameObject;

        if (this.transform.GetComponent<AnimationSolver>() == null)
            this.gameObject.AddComponent<AnimationSolver>();
        if (menuBtnText.GetComponent<AnimationSolver>() == null)
            menuBtnText.AddComponent<AnimationSolver>();
        if (menuBtnText1.GetComponent<AnimationSolver>() == null)
            menuBtnText1.AddComponent<AnimationSolver>();
    }

    public void SetEnable(bool bEnable)
    {
        CheckObjectIsNull();

        m_bEnable = bEnable;

        if (m_bEnable)
        {
            // The second text layer is hidden in both states.
            menuBtnText1.GetComponent<UITexture>().alpha = 0f;
            menuBtnText.transform.localScale = Vector3.one;
            menuBtnText.GetComponent<UITexture>().color = new Color(1, 1, 1);
            this.transform.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            menuBtnText1.GetComponent<UITexture>().alpha = 0f;
            // A disabled item is drawn at 95% scale with half-brightness colour, and its collider
            // is off so clicks do not reach it.
            menuBtnText.transform.localScale = Vector3.one * 0.95f;
            menuBtnText.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f);
            this.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Focus effects come entirely from AnimationSolver.SetFocus and LooseFocus.
    /// </summary>
    public void SetFocus(bool bFocus)
    {
        CheckObjectIsNull();

        m_bFocus = bFocus;

        if (m_bFocus)
            menuBtnText.GetComponent<AnimationSolver>().SetFocus();
        else
            menuBtnText.GetComponent<AnimationSolver>().LooseFocus();
    }
}
