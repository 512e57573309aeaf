/*
 * Routes button presses to the SelOppTab component on this GameObject, playing the button's click
 * animation and forwarding its name as a command.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelOppTabButton : MonoBehaviour
{
    private SelOppTab controller;
    void Start()
    {
        controller = transform.GetComponent<SelOppTab>();
    }

    public void PressedButton(GameObject obj)
    {
        // While keys are disabled, presses are dropped before any animation plays.
        if (!controller.IsEnableKey()) return;
        // Names other than these two do nothing.
        switch (obj.name)
        {
            case "MenuBtn_1":
                obj.GetComponent<AnimationSolver>().On_Click();
                controller.OnCommand("MenuBtn_1");
                break;
            case "MenuBtn_2":
                obj.GetComponent<AnimationSolver>().On_Click();
                controller.OnCommand("MenuBtn_2");
                break;
        }
    }
}
