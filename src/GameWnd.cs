/*
 * Drives the NGUI widgets of the in-game screen: the mode title, each player's info and kifu
 * panels, the level label, a CPU-thinking panel that slides in from the right, and the menu and
 * analysis roots. Textures are loaded by name from Resources under "UI/I1/", and child widgets are
 * found by fixed names or child order, so renaming a child in the scene makes the matching call
 * throw. InitCpuStatus places the CPU panel off screen, and ShowCpuStatus and HideCpuStatus then
 * tween it between two fixed positions.
 */
using UnityEngine;

public class GameWnd : MonoBehaviour {
    //모드타이틀 표시
    public GameObject modeTitle;

    //플레이어 정보, 기보 표시창
    public GameObject[] playerInfoRoots;
    public GameObject[] kifuRoot;

    //게임 상태, CPU 상태 표시창
    public GameObject gameStatus;
    public GameObject cpuStatus;

    //내부 구성품 인데 뽑아 놓은(Root까지 다 포함)
    public GameObject analysisRoot;
    private GameObject progress;
    private GameObject analysisKifu;

    //메뉴 구조
    public GameObject gameRoot;
    public GameObject menuRoot;
    public GameObject[] menuButtons;


    //모드종류 텍스쳐 이름
    private string[] modeTitleTexture ={
    "I1_modeTitleTex_01",
    "I1_modeTitleTex_02",
    "I1_modeTitleTex_03",
    "I1_modeTitleTex_04",
    "I1_modeTitleTex_05",
    "I1_modeTitleTex_06",
    "I1_modeTitleTex_07",
    "I1_modeTitleTex_08"
    };

    //플레이어 정보 텍스쳐 이름
    private string[] playerIconTexture ={
    "I1_playerInfoIcon_1_1",
    "I1_playerInfoIcon_1_2",
    "I1_playerInfoIcon_2_1",
    "I1_playerInfoIcon_2_2"
    };

    //플레이어 종류
    private string[] playerName = {
    "プレイヤー１",
    "プレイヤー２"
    };


    //기보 코마 정보 텍스쳐 이름
    private string[] kifuWindKomaIcon ={
    "I1_kifuWindKomaIcon1",
    "I1_kifuWindKomaIcon2"
    };

    //모드 타이틀 표시 
    public void SetModeTitle(int curGameMode)
    {
        // curGameMode indexes modeTitleTexture directly, so only 0 to 7 are valid and anything
        // else throws; if the named texture is not found, Resources.Load gives null and the widget
        // is left with no texture.
        modeTitle.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + modeTitleTexture[curGameMode]) as Texture;
    }

    //플레이어 정보 초기화
    public void InitPlayerInfo(int playerIdx)
    {
        // playerType is fixed at 0, so every player gets the first entry of playerIconTexture
        // here.
        int playerType = 0;
        playerInfoRoots[playerIdx].transform.Find("nameIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + playerIconTexture[playerType]) as Texture;
        // playerIdx indexes both playerInfoRoots and the two-entry playerName array, so it must be
        // 0 or 1.
        playerInfoRoots[playerIdx].transform.Find("name").GetComponent<UILabel>().text = playerName[playerIdx];
        // The time, yomi and kouryo labels are reset to zeroed placeholders in a fixed digit
        // layout.
        playerInfoRoots[playerIdx].transform.Find("time_2").GetComponent<UILabel>().text = "0:00:00";
        playerInfoRoots[playerIdx].transform.Find("yomi_3").GetComponent<UILabel>().text = "00";
        playerInfoRoots[playerIdx].transform.Find("kouryo_3").GetComponent<UILabel>().text = "00";
    }

    //기보코마 정보 초기화
    public void InitKifuInfo(int playerIdx)
    {
        // type is fixed at 0, so both kifu panels start with the first koma icon.
        int type = 0;

        kifuRoot[playerIdx].transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + kifuWindKomaIcon[type]) as Texture;
        // The move-count and pawn-count labels start as zero placeholders that keep their Japanese
        // unit suffix in the text.
        kifuRoot[playerIdx].transform.Find("kifuText_1").GetComponent<UILabel>().text = "000手";
        kifuRoot[playerIdx].transform.Find("kifuText_2").GetComponent<UILabel>().text = "00歩";
    }

    //게임 상태 표시 초기화
    public void InitGameStatus(int curLevel)
    {
        // The level number follows a fixed prefix, so curLevel 3 shows "レベル3".
        gameStatus.transform.Find("gamestatTex").GetComponent<UILabel>().text = "レベル"+ curLevel.ToString();
    }

    //Cpu 상태 표시 초기화
    public void InitCpuStatus()
    {
        // Parks the panel at x 1200, off to the right, and sets the thinking label.
        cpuStatus.transform.localPosition = new Vector3(1200f, -38f, 0f);
        cpuStatus.transform.Find("CPUstatusTex").GetComponent<UILabel>().text = "思考中";   
    }
    
    //Cpu 상태 표시창 보여주기
    public void ShowCpuStatus()
    {
        // Slides in to x 750 over 0.1 seconds and turns on the spinner through RotateObj.bRotate,
        // so the spinner only turns while the panel is shown.
        TweenPosition.Begin(cpuStatus, 0.1f, new Vector3(750f, -26f, 0f));
        cpuStatus.transform.Find("CPUprogressImg_1").GetComponent<RotateObj>().bRotate = true;
    }

    //Cpu 상태 표시창을 다시 우측 밖으로 보내기
    public void HideCpuStatus()
    {
        // Returns to x 1200 in 0.06 seconds, quicker than the show tween, and stops the spinner.
        TweenPosition.Begin(cpuStatus, 0.06f, new Vector3(1200f, -26f, 0f));
        cpuStatus.transform.Find("CPUprogressImg_1").GetComponent<RotateObj>().bRotate = false;
    }

    //메뉴 버튼 Root 초기화
    public void InitMenuRoot()
    {
        // Each AnimationSolver is added only when missing, so repeated calls reuse existing
        // components instead of stacking duplicates.
        if (menuRoot.GetComponent<AnimationSolver>() == null)
        {
            menuRoot.AddComponent<AnimationSolver>();
        }
        // Alpha 0 hides the whole menu until it is faded in.
        menuRoot.GetComponent<UIWidget>().alpha = 0f;

        //가이드 루트 초기화
        if (menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>() == null)
        {
            menuRoot.transform.Find("MenuBg").gameObject.AddComponent<AnimationSolver>();
        }
        if (menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>() == null)
        {
            menuRoot.transform.Find("MenuTitle").gameObject.AddComponent<AnimationSolver>();
        }
        for (int i = 0; i < menuButtons.Length; i++)
        {
            if (menuButtons[i].GetComponent<AnimationSolver>() == null)
            {
                menuButtons[i].AddComponent<AnimationSolver>();

                if (menuButtons[i].transform.GetChild(0).GetComponent<AnimationSolver>() == null)
                {
                    menuButtons[i].transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
                }
            }
        }

        // SetInit takes a position, an alpha and a scale; the background gets alpha 220/255, about
        // 0.86, and the title sits at y 400.
        menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>().SetInit(Vector3.zero, 220f / 255f, Vector3.one);
        menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>().SetInit(new Vector3(-8f, 400f, 0f), 1f, Vector3.one);

        // The six buttons are stacked from y 275 down to y -420, 139 units apart, and each
        // button's first child texture is reset to opaque white; menuButtons needs at least six
        // entries or this throws.
        menuButtons[0].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 275f, 0f), 1f, Vector3.one);
        menuButtons[0].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);

        menuButtons[1].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 136f, 0f), 1f, Vector3.one);
        menuButtons[1].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);

        menuButtons[2].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -3f, 0f), 1f, Vector3.one);
        menuButtons[2].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);

        menuButtons[3].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -142f, 0f), 1f, Vector3.one);
        menuButtons[3].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);

        menuButtons[4].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -281f, 0f), 1f, Vector3.one);
        menuButtons[4].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);

        menuButtons[5].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -420f, 0f), 1f, Vector3.one);
        menuButtons[5].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);

    }

    //분석 화면 초기화
    public void InitAnalysisRoot()
    {
        if (analysisRoot.GetComponent<AnimationSolver>() == null)
        {
            analysisRoot.AddComponent<AnimationSolver>();
        }
        // Same pattern as the menu root: make sure a solver exists, then start fully transparent.
        analysisRoot.GetComponent<UIWidget>().alpha = 0f;
    }
}
