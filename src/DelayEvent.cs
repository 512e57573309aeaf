/*
 * Fires a UnityEvent either at once or after a coroutine wait of delay seconds, and passes
 * texture-change requests with a position to sendTarget through SendMessage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class DelayEvent : MonoBehaviour {
    public float delay;
    public GameObject sendTarget;
    public UnityEvent event_slot;

    public void Send_Event() {
        // A delay of zero or less invokes the event synchronously and starts no coroutine.
        if(delay>0) StartCoroutine(delayCall());
        else {
            event_slot.Invoke();
        }
    }
    IEnumerator delayCall() {
        yield return new WaitForSeconds(delay);
        event_slot.Invoke();
    }
    public void ChangeTextureR(int pos) {
        sendTarget.SendMessage("ChangeparamTextureNext", pos);
    }
    public void ChangeTextureL(int pos)
    {
        sendTarget.SendMessage("ChangeparamTexturePrev", pos);
    }
}
