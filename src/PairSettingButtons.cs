/*
 * Forwards clicks on the back, start and story buttons to the PairSettingWnd on the same
 * GameObject, playing each button's click animation first. Clicks are dropped while that window's
 * key flag is off, and any other object name is ignored.
 */
using UnityEngine;

public class PairSettingButtons : MonoBehaviour
{
    private PairSettingWnd pairSettingWnd;

    // Use this for initialization
    void Start()
    {
        pairSettingWnd = transform.GetComponent<PairSettingWnd>();
    }

    public void PressedButtons(GameObject obj)
    {
        
        if (!pairSettingWnd.IsEnableKey())
        {
            return;
        }

        switch (obj.name)
        {
            case "btnB":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                pairSettingWnd.OnCommand(obj.name);
                break;
            case "btnStart":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                pairSettingWnd.OnCommand(obj.name);
                break;
            case "btnStory":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                pairSettingWnd.OnCommand(obj.name);
                break;
        }
    }
}
