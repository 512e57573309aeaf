/*
 * Forwards clicks from the credit window's buttons: while the cached CreditWnd accepts keys, a
 * click on btnB plays its click animation and sends the "btnB" command.
 */
using UnityEngine;

public class CreditWndButton : MonoBehaviour
{

    CreditWnd creditWnd;

    // Use this for initialization
    void Start()
    {
        creditWnd = transform.GetComponent<CreditWnd>();
    }

    public void PressedButton(GameObject obj)
    {
        if (!creditWnd.IsEnableKey()) return;

        switch (obj.name)
        {
            case "btnB":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                creditWnd.OnCommand("btnB");
                break;
        }
    }
}
