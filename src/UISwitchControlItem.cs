/// <summary>
/// Plays one of two tweens and raises a matching event whenever its owner toggles isSelect: fadeout
/// and event_deselected when cleared, fadeIn and event_selected when set.
/// </summary>
public class UISwitchControlItem : UnityEngine.MonoBehaviour
{
    public TweenPlayer fadeIn;
    public UnityEngine.Events.UnityEvent event_selected;
    public TweenPlayer fadeout;
    public UnityEngine.Events.UnityEvent event_deselected;
    public bool isSelect;
    public bool InForwardPlay = true;
    public bool outForwardPlay = true;
    public UISwitchControlItem()
    {
    }

    public void OnUpdate()
    {
        if (!isSelect)
        {
            // InForwardPlay picks the direction of the fadeout tween, and outForwardPlay below
            // picks the direction of fadeIn.
            if (InForwardPlay)
            {
                fadeout.PlayForward();
            }
            else
            {
                fadeout.PlayReverse();
            }
            event_deselected.Invoke();
        }
        else
        {
            if (outForwardPlay)
            {
                fadeIn.PlayForward();
            }
            else
            {
                fadeIn.PlayReverse();
            }
            event_selected.Invoke();
        }
    }
}
