/*
 * Sets size bounds for the desktop window and maps keys to window actions: right mouse drags the
 * window, digits 1 to 8 resize from each edge or corner, J and H turn the borders off or on, and T
 * switches to 640x480 windowed. Each grab or resize starts when its key goes down and ends when it
 * comes up, so the matching Start and End calls always pair per key.
 */
using UnityEngine;

public class WindowHandler : MonoBehaviour
{
    [HideInInspector]
    private string[] TempString = new string[4] { "0", "0", "0", "0" };

    [HideInInspector]
    private string[] TempString2 = new string[4];

    private void Start()
    {
        // Limits the window to between 800x480 and 4096x4096.
        Window.SetMinWidth(800);
        Window.SetMaxWidth(4096);
        Window.SetMinHeight(480);
        Window.SetMaxHeight(4096);

        TempString2[0] = "800";
        TempString2[1] = "1920";
        TempString2[2] = "480";
        TempString2[3] = "1080";
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            // Sets a windowed 640x480 resolution through Unity directly, not through Window.
            Screen.SetResolution(640, 480, false);
        }

        // 为当前窗口运行拖动操作。
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            // Mouse1 is the right mouse button; the grab lasts while it is held.
            Window.GrabStart();
        }
        if (Input.GetKeyUp(KeyCode.Mouse1))
        {
            Window.GrabEnd();
        }

        // 重新设置当前窗口的大小。
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // Digits run clockwise from the left edge: 1 left, 2 bottom-left, 3 bottom, 4
            // bottom-right, 5 right, 6 top-right, 7 top, 8 top-left.
            Window.ResizeLeftStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            Window.ResizeLeftEnd();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            Window.ResizeDownLeftStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            Window.ResizeDownLeftEnd();
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            Window.ResizeDownStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            Window.ResizeDownEnd();
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            Window.ResizeDownRightStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            Window.ResizeDownRightEnd();
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            Window.ResizeRightStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha5))
        {
            Window.ResizeRightEnd();
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            Window.ResizeRightTopStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha6))
        {
            Window.ResizeRightTopEnd();
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            Window.ResizeTopStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha7))
        {
            Window.ResizeTopEnd();
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            Window.ResizeTopLeftStart();
        }
        if (Input.GetKeyUp(KeyCode.Alpha8))
        {
            Window.ResizeTopLeftEnd();
        }

        // 去掉窗口边框
        //如果想去边框再拖动
        if (Input.GetKeyDown(KeyCode.J))
        {
            Window.QuickDisableBorders();
        }

        //如果想加边框再拖动
        if (Input.GetKeyDown(KeyCode.H))
        {
            Window.QuickEnableBorders();
        }
    }
}
