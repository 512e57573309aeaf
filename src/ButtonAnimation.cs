using UnityEngine;

public class ButtonAnimation : MonoBehaviour
{
    TweenScale tScale;
    TweenAlpha tAlpha;

    // Use this for initialization
    void Start()
    {
        if (gameObject.GetComponent<TweenScale>() == null)
        {
            gameObject.AddComponent<TweenScale>();
        }
        tScale = gameObject.GetComponent<TweenScale>();
        tScale.from = new Vector3(1, 1, 1);
        tScale.to = new Vector3(1.05f, 1.05f, 1);
        tScale.style = UITweener.Style.PingPong;
        tScale.duration = 1.5f;
        tScale.enabled = false;


        if (transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() == null)
        {
            transform.GetChild(0).gameObject.AddComponent<TweenAlpha>();
        }
        tAlpha = transform.GetChild(0).gameObject.GetComponent<TweenAlpha>();
        tAlpha.from = 0;
        tAlpha.to = 0.4f;
        tAlpha.style = UITweener.Style.PingPong;
        tAlpha.duration = 1.5f;
        tAlpha.enabled = false;
    }

    void FixedUpdate()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A))
        {
            this.ActiveAnimation();
        }
        else if (Input.GetKeyDown(KeyCode.B))
        {
            this.DeactiveAnimation();
        }
#endif
    }

    public void ActiveAnimation()
    {
        tScale.ResetToBeginning();
        tScale.enabled = true;
        tAlpha.ResetToBeginning();
        tAlpha.enabled = true;
    }
    public void DeactiveAnimation()
    {
        tScale.transform.localScale = new Vector3(1, 1, 1);
        tAlpha.gameObject.GetComponent<UITexture>().alpha = 0;
        tScale.enabled = false;
        tAlpha.enabled = false;
    }
}
