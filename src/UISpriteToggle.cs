/*
 * Keeps one selected item in a list and shows that item's texture on viewTarget. DoNext, DoBefore
 * and DoSelect change selectedIndex with wrap-around, then OnUpdateSelectedItem updates every
 * item's isSelected flag. Events fire only when an item newly becomes selected. Awake sets the
 * starting state without firing any events.
 */
using UnityEngine;
using UnityEngine.Events;
public class UISpriteToggle : MonoBehaviour
{

    public int selectedIndex;
    public UITexture viewTarget;
    public UnityEvent event_changeSelected;
    public UISpriteToggleItem[] items;


    public void DoNext()
    {
        if (items.Length == 0)
        {
            return;
        }
        // With 3 items and index 2, (2+3+1)%3 gives 0, so the selection wraps to the first item.
        selectedIndex = (selectedIndex + items.Length + 1) % items.Length;
        OnUpdateSelectedItem();
    }

    public void DoBefore()
    {
        if (items.Length == 0)
        {
            return;
        }
        // Adding Length keeps the left operand non-negative, because C# % keeps the sign of the
        // left operand: index 0 with 3 items gives (0+3-1)%3 = 2.
        selectedIndex = (selectedIndex + items.Length - 1) % items.Length;
        OnUpdateSelectedItem();
    }

    public void DoSelect(int index)
    {
        if (index < 0)
        {
            Debug.Log("UISwitchControl : DoSelect index = " + index + " , index should be not smaller than 0");
            return;
        }
        if (items.Length == 0)
        {
            return;
        }
        // An index of 5 with 3 items selects 2. Negative indices are rejected above, since % would
        // return a negative value for them.
        selectedIndex = (index) % items.Length;
        OnUpdateSelectedItem();
    }

    public void OnUpdateSelectedItem()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (i == selectedIndex)
            {
                // Selecting the item that is already selected does nothing and fires no events.
                if (!items[i].isSelected)
                {
                    items[i].isSelected = true;
                    viewTarget.mainTexture = items[i].text2d;
                    items[i].event_selected.Invoke();
                    event_changeSelected.Invoke();
                }
            }
            else
            {
                if (items[i].isSelected)
                {
                    items[i].isSelected = false;
                }
            }
        }
    }
    /// <summary>
    /// If selectedIndex is out of range, no item is selected and the texture is left unchanged.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (i == selectedIndex)
            {
                if (!items[i].isSelected)
                {
                    items[i].isSelected = true;
                    viewTarget.mainTexture = items[i].text2d;
                }
            }
            else
            {
                if (items[i].isSelected)
                {
                    items[i].isSelected = false;
                }
            }
        }
    }

    [System.Serializable]
    public class UISpriteToggleItem
    {
        [HideInInspector]
        public bool isSelected;
        [SerializeField]
        public Texture2D text2d;
        [SerializeField]
        public UnityEvent event_selected;


    }

}
