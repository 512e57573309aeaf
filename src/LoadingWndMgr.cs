using UnityEngine;

public class LoadingWndMgr : MonoBehaviour
{
    public LoadingWndMgr()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
