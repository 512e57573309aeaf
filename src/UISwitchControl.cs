/// <summary>
/// Runs a ring of selectable items where exactly one index is current; DoNext, DoBefore and
/// DoSelect change selectIndex and then OnUpdateItem pushes it to the items. Only items whose
/// isSelect flag actually changes get OnUpdate, so their tweens and events are not replayed
/// needlessly.
/// </summary>
public class UISwitchControl : UnityEngine.MonoBehaviour
{
    public int selectIndex;
    public UnityEngine.Events.UnityEvent event_changeSelectedItem;
    public UISwitchControlItem[] items;
    public UISwitchControl()
    {
    }

    public void DoNext()
    {
        if (items.Length == 0)
        {
            return;
        }

        // Adding items.Length keeps the sum non-negative before the modulo, so the index wraps:
        // with 3 items, 2 becomes (2+3+1)%3 = 0.
        selectIndex = (selectIndex + items.Length + 1) % items.Length;
        OnUpdateItem();
    }

    public void DoBefore()
    {
        if (items.Length == 0)
        {
            return;
        }

        // Wraps backwards: with 3 items, 0 becomes (0+3-1)%3 = 2.
        selectIndex = (selectIndex + items.Length - 1) % items.Length;
        OnUpdateItem();
    }

    public void DoSelect(int index)
    {
        if (index < 0)
        {
            UnityEngine.Debug.Log("UISwitchControl : DoSelect index = " + index + " , index should be not smaller than 0");
            return;
        }

        if (items.Length == 0)
        {
            return;
        }

        // Oversized indexes wrap instead of failing: index 5 with 3 items selects 2.
        selectIndex = index % items.Length;
        OnUpdateItem();
    }

    public void OnUpdateItem()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (selectIndex == i)
            {
                if (!items[i].isSelect)
                {
                    items[i].isSelect = true;
                    items[i].OnUpdate();
                    // Fires only when a different item becomes selected, and only after that item
                    // has started its own transition.
                    event_changeSelectedItem.Invoke();
                }
            }
            else
            {
                if (items[i].isSelect)
                {
                    items[i].isSelect = false;
                    items[i].OnUpdate();
                }
            }
        }
    }

    private void Start()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Brings every item's visuals in line with its inspector isSelect flag first, so the
            // following reconcile only touches items that disagree with selectIndex.
            items[i].OnUpdate();
        }

        OnUpdateItem();
    }
}
