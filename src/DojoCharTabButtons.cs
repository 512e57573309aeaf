/*
 * Passes a pressed button's object name to the DojoCharTab on the same GameObject.
 */
using UnityEngine;

public class DojoCharTabButtons : MonoBehaviour {
    private DojoCharTab dojoCharTab;

	void Start () {
        dojoCharTab = transform.GetComponent<DojoCharTab>();
    }

    public void PressedButtons(GameObject obj)
    {
        dojoCharTab.OnCommand(obj.name);
    }
}
