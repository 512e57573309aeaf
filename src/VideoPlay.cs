/*
 * Shows a full-screen school video behind a translucent UI panel, with a 0.5 s input lock and an
 * info box that appears 2 s after showing. Start attaches a VideoPlayer to the main camera, and
 * OnShowWindow loads and plays the clip. Update then watches keys to pause, resume or leave, and
 * returns to window (1, 8) on B or at the last frame. Leaving zeroes the panel alpha, which stops
 * Update from reading input until HidePanel deactivates the object.
 */
using System.Collections;
using Game;
using UnityEngine;
using UnityEngine.Video;
using static Game.GameEngine;

public class VideoPlay : MonoBehaviour
{
    private bool isEnableKey;

    public GameObject m_infoBox;
    public VideoPlayer m_videoPlayer;
    public AudioSource m_audioSource;

    void Awake()
    {
        // Hides the window shortly after load, so it starts inactive until it is shown.
        StartCoroutine(HidePanel(0.33f));
    }

    // Use this for initialization
    void Start()
    {
        GameObject cameraObj = GameObject.Find("Main Camera");
        // Replaces whatever m_videoPlayer was assigned in the inspector with a new component on
        // the main camera, needed for the camera near plane render mode.
        m_videoPlayer = cameraObj.AddComponent<VideoPlayer>();

        m_videoPlayer.playOnAwake = false;//不自动播放

        //render mode
        m_videoPlayer.renderMode = VideoRenderMode.CameraNearPlane;

        //视频适应屏幕宽高比
        m_videoPlayer.aspectRatio = VideoAspectRatio.FitHorizontally;
        
        //alpha
        m_videoPlayer.targetCameraAlpha = 0.5f;

        //audio
        m_videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        m_videoPlayer.SetTargetAudioSource(0, m_audioSource);
    }

    public void OnInitWindow()
    {
        Debug.Log("===> VideoPlay InitWindow");
        SoundManager.m_pYomiSound.StopBGM();
        m_infoBox.SetActive(false);
    }

    //针对不同的school arena显示不同的video
    public void OnShowWindow()
    {
        FadeInAnim();

        StartCoroutine(ChangeLockState());

        string vidioName = Global.GetSchoolVideoName();
        var clipPath = "Video/" + vidioName;
        Debug.Log("===>>> Video Clip Name = " + clipPath);
        // The name comes from Global, so the clip must exist under a Resources/Video folder.
        VideoClip clip = Resources.Load(clipPath) as VideoClip;

        m_videoPlayer.clip = clip;

        m_videoPlayer.Play(); // 背后播放（因为透明）

        StartCoroutine(ShowInfoBox());
    }

    //quit之后界面pause、提示框隐藏，但视频继续播放
    public void PauseForQuit()
    {
        // Dims the video almost fully and clears isEnableKey, so Update ignores input until
        // Continue restores both.
        m_videoPlayer.targetCameraAlpha = 0.05f;
        m_videoPlayer.Pause();
        m_infoBox.SetActive(false);
        isEnableKey = false;
    }

    //quit之后选择continue时调用
    public void Continue()
    {
        m_videoPlayer.targetCameraAlpha = 0.5f;
        m_videoPlayer.Play();
        m_infoBox.SetActive(true);
        isEnableKey = true;
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    IEnumerator ShowInfoBox()
    {
        yield return new WaitForSeconds(2);
        m_infoBox.SetActive(true);
    }

    public void SetVideoClip()
    {

    }

    public void MyDestroy()
    {
        FadeoutAnim();
    }

    //淡入动画
    private void FadeInAnim()
    {//alpha 由 0 到 1

        transform.GetComponent<UIPanel>().alpha = 1.0f;
    }

    //淡出动画
    private void FadeoutAnim()
    {//alpha 由 1 到 0
        transform.GetComponent<UIPanel>().alpha = 0.0f;

        //隐藏
        StartCoroutine(HidePanel(0.33f));
    }

    //隐藏整个window
    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Restores full alpha before deactivating, so the next activation is not left at 0, which
        // would make Update skip all input.
        gameObject.GetComponent<UIPanel>().alpha = 1.0f;
        gameObject.SetActive(false);
    }

    //退出用户界面
    public void OnCommand(string cmd)
    {
        switch (cmd)
        {
            case "btnB":
                {
                    SoundManager.m_pYomiSound.PlaySE(WSD_SE_SYOGI_CANCEL);

                    m_videoPlayer.Stop();
                    MyDestroy();
                    ShogiWndMgr.Instance.SwitchWindow(1, 8);
                    isEnableKey = false;
                }
                break;
        }
    }

    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }

    void Update()
    {
        // During the 0.33 s fade-out the alpha is 0, so this blocks repeated exit handling.
        if (gameObject.GetComponent<UIPanel>().alpha == 0) return;

        if (!isEnableKey) return;

        var screenRatio = (float)Screen.height / (float)Screen.width;
        float logicRatio = 9.0f / 16;

        // Height over width against 0.5625: a 1920x1080 screen gives exactly 0.5625 and fits
        // horizontally, while a 2560x1080 screen gives about 0.42 and fits vertically.
        if (screenRatio >= logicRatio)
        {
            m_videoPlayer.aspectRatio = VideoAspectRatio.FitHorizontally;
        }
        else
        {
            m_videoPlayer.aspectRatio = VideoAspectRatio.FitVertically;
        }


        if (Input.GetKeyUp(KeyCode.B))
        {
            //声音
            SoundManager.m_pYomiSound.PlaySE(WSD_SE_SYOGI_CANCEL);

            m_videoPlayer.Stop();
            MyDestroy();
            ShogiWndMgr.Instance.SwitchWindow(1, 8);
            isEnableKey = false;
        }
        else if (Input.GetKeyUp(KeyCode.A) 
            || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space)
            || Input.GetMouseButtonDown(0))
        {
            // Continue, rather than a bare Play, also restores the alpha, the info box and the key
            // flag.
            if (m_videoPlayer.isPlaying)
            {
                m_videoPlayer.Pause();
            }
            else
            {
                Continue();
            }
        }

        //到视频最大帧数之后退回到 MainUI
        if (m_videoPlayer.frameCount > 0 && m_videoPlayer.frame == (long)m_videoPlayer.frameCount - 1)
        {
            Debug.Log("===>>> VideoPlay finish playing");
            MyDestroy();
            m_videoPlayer.Stop();
            ShogiWndMgr.Instance.SwitchWindow(1, 8);
            isEnableKey = false;
        }
    }
}
