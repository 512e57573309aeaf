/*
 * Routes clicks on named buttons to the GameSettingWnd on the same object. While that window
 * reports keys as disabled, nothing happens; otherwise the button plays its click animation and
 * its name is forwarded as a command. Awake caches the window, so it must run before any
 * PressedButton call.
 */
using UnityEngine;

public class GameSettingWndButton : MonoBehaviour {

    private GameSettingWnd gameSettingWnd;

    void Awake() {
        gameSettingWnd = transform.GetComponent<GameSettingWnd>();
    }

    // Use this for initialization
    void Start () {
    }

    public void PressedButton(GameObject obj) {
        if (!gameSettingWnd.IsEnableKey()) {
            return;
        }

        // Only these three names are handled; a click from any other object is ignored.
        switch (obj.name) {
            case "btnB":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                gameSettingWnd.OnCommand("btnB");
                break;
            case "btnSelect":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                gameSettingWnd.OnCommand("btnSelect");
                break;
            case "btnStart":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                gameSettingWnd.OnCommand("btnStart");
                break;
        }
    }
}
