/*
 * Forwards a pressed button to the SchoolMenuWnd on the same GameObject, using the button object's
 * name as the command string. Names outside the six listed cases are ignored.
 */
using UnityEngine;
using Game;

public class SchoolMenuButtons : MonoBehaviour
{
    private SchoolMenuWnd schoolMenuWnd;

    private void Awake()
    {
        // Looked up once here, so PressedButtons needs a SchoolMenuWnd on this same object.
        schoolMenuWnd = GetComponent<SchoolMenuWnd>();
    }

    public void PressedButtons(GameObject obj)
    {
        switch (obj.name)
        {
            case "PageArrowU":
                schoolMenuWnd.OnCommand("PageArrowU");
                break;
            case "PageArrowD":
                schoolMenuWnd.OnCommand("PageArrowD");
                break;
            case "btnB":
                schoolMenuWnd.OnCommand("btnB");
                break;

            case "MenuBtn_1":
                schoolMenuWnd.OnCommand("MenuBtn_1");
                break;

            case "MenuBtn_2":
                schoolMenuWnd.OnCommand("MenuBtn_2");
                break;

            case "MenuBtn_3":
                schoolMenuWnd.OnCommand("MenuBtn_3");
                break;
        }
    }
}
