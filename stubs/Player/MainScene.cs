// Stand-in for the engine player's loading of the scene "Main": the scene is not written, so its root objects are
// made here with the game's classes that the scene holds, wired as the code reads them; everything else the code
// looks up is answered by the engine stand-in with blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Player
{
    static readonly List<Component> s_scene = new List<Component>();

    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        foreach (Component c in go.GetComponents<MonoBehaviour>())
        {
            s_scene.Add(c);
        }
        return go;
    }

    // A blank object under a scene object, as the engine stand-in answers a child the code looks up.
    static GameObject Blank(GameObject parent, string name)
    {
        return parent.transform.Find(name).gameObject;
    }

    static GameObject[] Row(GameObject parent, params string[] names)
    {
        GameObject[] row = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            row[i] = Blank(parent, names[i]);
        }
        return row;
    }

    static GameObject[] Blanks(GameObject parent, string name, int n, int first = 0)
    {
        GameObject[] row = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            row[i] = Blank(parent, name + (first == 0 ? "_" + i : (i + first).ToString()));
        }
        return row;
    }

    // A texture the scene gave a widget: blank art named after the object.
    static GameObject Art(GameObject go)
    {
        go.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>(go.name);
        return go;
    }

    static Texture[] BlankTextures(string name, int n)
    {
        Texture[] row = new Texture[n];
        for (int i = 0; i < n; i++)
        {
            row[i] = Resources.Load<Texture2D>(name + "_" + i);
        }
        return row;
    }

    // A window: a panel under the UI root. Its children are made first and its own components added after them,
    // so that the children are awake when the window's Awake sets them up.
    static GameObject Window(string name, GameObject root)
    {
        return Make(name, root, typeof(UIPanel));
    }

    static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        s_scene.Add(c);
        return c;
    }

    // A settings tab's pages "Root<p>" with their items "SetParam_<n>" (first item number, items per page).
    static void Pages(GameObject tab, int first, int last, int perPage, int firstPage, out GameObject[] pages, out GameObject[] items)
    {
        List<GameObject> p = new List<GameObject>(), it = new List<GameObject>();
        int n = first;
        for (int page = 0; n <= last; page++)
        {
            GameObject root = Make("Root" + page, tab, typeof(UIWidget), typeof(SetParamRootAction));
            p.Add(root);
            for (int k = 0; k < (page == 0 ? firstPage : perPage) && n <= last; k++, n++)
            {
                it.Add(Make("SetParam_" + n, root, typeof(IndivSetItemAction)));
            }
        }
        pages = p.ToArray();
        items = it.ToArray();
    }

    static GameObject[] Indexers(GameObject tab, int n)
    {
        GameObject[] row = Blanks(tab, "PageIdx_", n, 1);
        foreach (GameObject g in row)
        {
            g.AddComponent<PageIndexerController>();
        }
        return row;
    }

    static void Arrows(GameObject tab)
    {
        Make("PageArrowL", tab, typeof(BigArrowButton));
        Make("PageArrowR", tab, typeof(BigArrowButton));
    }

    // Builds the scene "Main" as the engine would load it: objects made, then Awake on the active ones.
    public static void LoadMainScene()
    {
        bool log = EngineHost.LogActivation;
        EngineHost.LogActivation = false;
        EngineHost.BeginScene();
        s_scene.Clear();

        Make("SoundManager", null, typeof(SoundManager));
        Make("ShogiSaveData", null, typeof(ShogiSaveData));
        ShogiYomiage yomi = Make("ShogiYomiage", null, typeof(ShogiYomiage)).GetComponent<ShogiYomiage>();
        yomi.IDR_WAVE_SENTE_1 = Resources.Load<AudioClip>("IDR_WAVE_SENTE_1");
        yomi.IDR_WAVE_SENTE_2 = Resources.Load<AudioClip>("IDR_WAVE_SENTE_2");
        yomi.IDR_WAVE_SENTE_3 = Resources.Load<AudioClip>("IDR_WAVE_SENTE_3");
        yomi.IDR_WAVE_SENTE_4 = Resources.Load<AudioClip>("IDR_WAVE_SENTE_4");
        yomi.m_SoundIDs = new List<AudioClip>();

        GameObject ui = Make("UI Root", null, typeof(ShogiWndMgr), typeof(MainGlobal), typeof(WindowHandler));
        ShogiWndMgr mgr = ui.GetComponent<ShogiWndMgr>();
        GameObject touch = Resources.Load<GameObject>("TouchEffect");
        if (touch.GetComponent<TouchEffect>() == null)
        {
            touch.AddComponent<TouchEffect>();
        }
        ui.GetComponent<MainGlobal>().touchEffectObj = touch;
        // The UI camera and the panel that MainGlobal puts each click's effect under.
        ui.GetComponent<MainGlobal>().uiCamera = Make("uiCamera", ui, typeof(Camera)).GetComponent<Camera>();
        Make("TouchEffectPanel", ui, typeof(UIPanel));

        GameObject go = Window("MessageControl", ui);
        Blank(go, "msgWnd_BG");
        GameObject[] roots = Row(go, "btn_root_0", "btn_root_1", "btn_root_2");
        MessageControl msg = Add<MessageControl>(go);
        msg.msgText = Make("msgText", go, typeof(UILabel));
        msg.btn_root = roots;
        msg.btns0 = MessageButtons(roots[0], 2);
        msg.btns1 = MessageButtons(roots[1], 1);
        msg.btns2 = MessageButtons(roots[2], 3);

        mgr.loadingObj = Window("Loading", ui);
        Add<Loading>(mgr.loadingObj);

        go = mgr.startObj = Window("StartPanel", ui);
        StartPanelController start = Add<StartPanelController>(go);
        Add<StartPanelButtons>(go);
        start.fromStartBtn = Make("fromStartBtn", go, typeof(UITexture), typeof(BoxCollider));
        start.continueBtn = Make("continueBtn", go, typeof(UITexture), typeof(BoxCollider));
        start.helpBtn = Make("helpBtn", go, typeof(UITexture), typeof(BoxCollider));

        go = mgr.mainMenuObj = Window("MainMenuPanel", ui);
        MainMenuPanelController menu = Add<MainMenuPanelController>(go);
        Add<MainMenuPanelButtons>(go);
        menu.menuBtnRoot = Blank(go, "menuBtnRoot");
        Row(menu.menuBtnRoot, "MenuBtn_1", "MenuBtn_2", "MenuBtn_3", "MenuBtn_4", "MenuBtn_5", "MenuBtn_6");
        menu.btnB = Blank(go, "btnB");
        menu.btnY = Blank(go, "btnY");
        menu.focusTextures = BlankTextures("focusTextures", 6);

        BuildGameSetting(mgr);
        BuildDojo(mgr);
        BuildPair(mgr);

        go = mgr.schoolObj = Window("SchoolMenuWnd", ui);
        GameObject items = Blank(go, "menuRoot");
        GameObject[] schoolItems = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            schoolItems[i] = Make("MenuBtn_" + (i + 1), items, typeof(UITexture), typeof(BoxCollider), typeof(SchoolMenuItem));
        }
        SchoolMenuWnd school = Add<SchoolMenuWnd>(go);
        Add<SchoolMenuButtons>(go);
        school.menuRoot = items;
        school.m_btnMenus = schoolItems;
        school.m_btnB = Blank(go, "btnB");

        go = mgr.tumeObj = Window("TumeWnd", ui);
        items = Blank(go, "TumeItemRoot");
        for (int i = 1; i <= 15; i++)
        {
            Make("TR_btn" + i, items, typeof(UITexture), typeof(BoxCollider), typeof(TumeItem));
        }
        Blank(go, "btnB");
        Blank(go, "btnX");
        Add<TumeWnd>(go);
        Add<TumeButtons>(go);

        go = mgr.quizObj = Window("QuizWnd", ui);
        items = Blank(go, "m_btnQuizRoot");
        GameObject[] quizItems = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            quizItems[i] = Make("QuizBtn_" + (i + 1), items, typeof(UITexture), typeof(BoxCollider), typeof(QuizItem));
        }
        QuizWnd quiz = Add<QuizWnd>(go);
        Add<QuizButtons>(go);
        quiz.m_btnQuizRoot = items;
        quiz.m_btnQuiz = quizItems;

        mgr.videoObj = Window("VideoPlay", ui);
        Add<VideoPlay>(mgr.videoObj);

        go = mgr.settingObj = Window("SettingWnd", ui);
        go.GetComponent<UIPanel>().alpha = 0f;
        GameObject tab = Make("OptionTab", go, typeof(UIWidget));
        GameObject[] pages, setItems;
        Pages(tab, 1, 18, 4, 4, out pages, out setItems);
        GameObject[] indexers = Indexers(tab, pages.Length);
        Arrows(tab);
        OptionTab option = Add<OptionTab>(tab);
        option.pageRootObj = pages;
        option.itemObj = setItems;
        option.pageIndexerObj = indexers;
        Blank(go, "btnB");
        Blank(go, "btnSelect");
        Blank(go, "btnFormat");
        Art(Blank(go, "FocusInfo/FocusInfoText"));
        Add<SettingWnd>(go).optionTab = tab;
        Add<SettingWndButton>(go);

        go = mgr.creditObj = Window("CreditWnd", ui);
        Add<CreditWnd>(go).btnB = Blank(go, "btnB");
        Add<CreditWndButton>(go);
        mgr.helpObj = Window("HelpWnd", ui);
        Add<HelpWnd>(mgr.helpObj);
        Add<HelpWndButton>(mgr.helpObj);

        go = Window("SavePanel", ui);
        SavePanelManager save = Add<SavePanelManager>(go);
        save.saveItem = Prefab("saveItem");
        save.m_btnB = Blank(go, "btnB");
        save.m_btnSelect = Blank(go, "btnSelect");
        go = Window("OpenPanel", ui);
        OpenPanelManager open = Add<OpenPanelManager>(go);
        open.loadItem = Prefab("loadItem");
        open.m_btnB = Blank(go, "btnB");
        open.m_btnSelect = Blank(go, "btnSelect");

        BuildGameBoard(mgr);

        foreach (Component c in s_scene)
        {
            EngineHost.FillPlaceholders(c);
            FillArrays(c);
        }
        EngineHost.EndScene();
        EngineHost.LogActivation = log;
    }

    // A prefab the scene refers to: a blank asset (not in the scene, no lifecycle) that a clone is made from.
    static GameObject Prefab(string path, GameObject parent = null)
    {
        GameObject go = Resources.Load<GameObject>("Prefab/" + path);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    static GameObject[] Prefabs(string path, GameObject parent, int n)
    {
        GameObject[] row = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            row[i] = Prefab(path + "_" + i, parent);
        }
        return row;
    }

    // The game's message prefabs, each with its script and the parts that the script's fields name.
    static void BuildPrefabs(GameRes res)
    {
        GameObject go = res.pGameMesStart = Prefab("GameMesStart");
        GameMesStartPrefab start = go.AddComponent<GameMesStartPrefab>();
        start.bg = Prefab("GameMesStart/bg", go);
        start.startTextures = Prefabs("GameMesStart/startTextures", go, 4);
        res.pGameMesWin = Prefab("GameMesWin");
        res.pGameMesWin.AddComponent<GameMesWinPrefab>();
        go = res.pGameMesLose = Prefab("GameMesLose");
        GameMesLosePrefab lose = go.AddComponent<GameMesLosePrefab>();
        lose.bg = Prefab("GameMesLose/bg", go);
        lose.a = Prefab("GameMesLose/a", go);
        lose.loseTextures = Prefabs("GameMesLose/loseTextures", go, 2);
        go = res.pGameMesDrow = Prefab("GameMesDrow");
        GameMesDrowPrefab draw = go.AddComponent<GameMesDrowPrefab>();
        draw.bg = Prefab("GameMesDrow/bg", go);
        draw.a = Prefab("GameMesDrow/a", go);
        draw.drowTextures = Prefabs("GameMesDrow/drowTextures", go, 4);
        go = res.pGameMesOute = Prefab("GameMesOute");
        GameMesOute oute = go.AddComponent<GameMesOute>();
        oute.oute_1 = Prefab("GameMesOute/oute_1", go);
        oute.oute_2 = Prefab("GameMesOute/oute_2", go);
        oute.light_eff = Prefabs("GameMesOute/light_eff", go, 3);
        oute.circle_eff = Prefab("GameMesOute/circle_eff", go);
        go = res.pGameMesOuteP = Prefab("GameMesOuteP");
        GameMesOuteP outeP = go.AddComponent<GameMesOuteP>();
        outeP.oute_1 = Prefab("GameMesOuteP/oute_1", go);
        outeP.oute_2 = Prefab("GameMesOuteP/oute_2", go);
        outeP.light_eff = Prefabs("GameMesOuteP/light_eff", go, 3);
        outeP.circle_eff = Prefab("GameMesOuteP/circle_eff", go);
        go = res.pFuriKomaRoot = Prefab("FuriKomaRoot");
        ShowFuriKoma furi = go.AddComponent<ShowFuriKoma>();
        furi.furiKomaTextures = BlankTextures("furiKomaTextures", 2);
        furi.indivInfo = new int[5];
        // The arrow rests hidden as the first child of Arrows (RemoveArrow keeps that one, DrawArrow shows its clones).
        res.arrowPrefab = Prefab("Arrow", Blank(res.board_Root, "Arrows"));
        res.arrowPrefab.SetActive(false);
    }

    static GameObject[] MessageButtons(GameObject root, int n)
    {
        GameObject[] row = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            row[i] = Blank(root, "btn_" + i);
            row[i].AddComponent<MessageControlClick>().btnIndex = i;
        }
        return row;
    }

    // The elements an inspector array was given but left unset are blank objects, as missing art is.
    static void FillArrays(Component c)
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                GameObject[] row = f.GetValue(c) as GameObject[];
                for (int i = 0; row != null && i < row.Length; i++)
                {
                    // In a Unity scene, an array element left unassigned in the inspector compares
                    // equal to null when the game runs. This stub replaces each such element with
                    // a blank child named after the field and index; for example, element 3 of
                    // dojoButtons becomes dojoButtons_3.
                    if (row[i] == null)
                    {
                        row[i] = Blank(c.gameObject, f.Name + "_" + i);
                    }
                }
            }
        }
    }

    // A rule tab of pages "Root<p>" with items "SetParam_<first..last>".
    static GameObject RuleTab<T>(string name, GameObject wnd, int first, int last, int firstPage) where T : Component
    {
        GameObject tab = Make(name, wnd, typeof(UIWidget));
        GameObject[] pages, items;
        Pages(tab, first, last, 3, firstPage, out pages, out items);
        GameObject[] indexers = Indexers(tab, pages.Length);
        Arrows(tab);
        T c = Add<T>(tab);
        c.GetType().GetField("pageRootObj").SetValue(c, pages);
        c.GetType().GetField("itemObj").SetValue(c, items);
        c.GetType().GetField("pageIndexerObj").SetValue(c, indexers);
        return tab;
    }

    static void BuildGameSetting(ShogiWndMgr mgr)
    {
        GameObject wnd = mgr.gameMenuObj = Window("GameSettingWnd", mgr.gameObject);
        GameObject menuTab = Make("GameMenuTab", wnd, typeof(UIWidget));
        GameObject buttons = Blank(menuTab, "menuBtnRoot");
        Row(buttons, "MenuBtn_1", "MenuBtn_2", "MenuBtn_3", "MenuBtn_4");
        Add<GameMenuTab>(menuTab).menuBtnRoot = buttons;
        GameObject oppTab = Make("SelOppTab", wnd, typeof(UIWidget));
        buttons = Blank(oppTab, "menuBtnRoot");
        Row(buttons, "MenuBtn_1", "MenuBtn_2");
        Add<SelOppTab>(oppTab).menuBtnRoot = buttons;
        Add<SelOppTabButton>(oppTab);
        GameObject ruleTab = Make("RuleSetTab", wnd, typeof(UIWidget));
        Add<RuleSetTab>(ruleTab);
        Make("Child3", wnd, typeof(UITexture));
        GameObject pvc = RuleTab<RuleSetTabPVC>("RuleSetTabPVC", wnd, 1, 9, 3);
        GameObject pvp = RuleTab<RuleSetTabPVP>("RuleSetTabPVP", wnd, 2, 9, 2);
        GameSettingWnd gs = Add<GameSettingWnd>(wnd);
        Add<GameSettingWndButton>(wnd);
        gs.gameMenuTab = menuTab;
        gs.selOppTab = oppTab;
        gs.ruleSetTab = ruleTab;
        gs.ruleSetTabPVC = pvc;
        gs.ruleSetTabPVP = pvp;
        gs.focusInfoObj = Art(Blank(wnd, "focusInfoObj"));
        gs.m_btnB = Blank(wnd, "btnB");
        gs.m_btnSelect = Blank(wnd, "btnSelect");
        gs.m_btnStart = Blank(wnd, "btnStart");
        gs.dispTitleL = Blanks(wnd, "dispTitleL", 4);
        gs.dispTitleR = Blanks(wnd, "dispTitleR", 4);
    }

    static void BuildDojo(ShogiWndMgr mgr)
    {
        GameObject wnd = mgr.dojoObj = Window("DojoSettingWnd", mgr.gameObject);
        GameObject charTab = Make("CharTab", wnd, typeof(UIWidget));
        DojoCharTab chars = Add<DojoCharTab>(charTab);
        Add<DojoCharTabButtons>(charTab);
        for (int i = 0; i < 8; i++)
        {
            chars.dojoButtons[i] = Blank(charTab, "chSn0" + (i + 1) + "_Normal");
        }
        GameObject ruleTab = RuleTab<DojoRuleTab>("RuleTab", wnd, 1, 9, 3);
        DojoSettingWnd dojo = Add<DojoSettingWnd>(wnd);
        Add<DojoSettingButtons>(wnd);
        dojo.dojoCharTab = charTab;
        dojo.dojoRuleTab = ruleTab;
        dojo.m_btnB = Blank(wnd, "btnB");
        dojo.m_btnStart = Blank(wnd, "btnStart");
        dojo.m_btnSelect = Blank(wnd, "btnSelect");
        dojo.m_btnFormat = Blank(wnd, "btnFormat");
        dojo.dispTitles = Blanks(wnd, "dispTitles", 3);
    }

    static void BuildPair(ShogiWndMgr mgr)
    {
        GameObject wnd = mgr.pairObj = Window("PairSettingWnd", mgr.gameObject);
        GameObject charTab = Make("CharTab", wnd, typeof(UIWidget));
        Add<PairCharTab>(charTab);
        Add<PairCharTabButtons>(charTab);
        PairSettingWnd pair = Add<PairSettingWnd>(wnd);
        Add<PairSettingButtons>(wnd);
        pair.pairCharTab = charTab;
        pair.m_btnB = Blank(wnd, "btnB");
        pair.m_btnStart = Blank(wnd, "btnStart");
        pair.m_btnStory = Blank(wnd, "btnStory");
        pair.dispTitles = Blanks(wnd, "dispTitles", 3);
    }

    static void BuildGameBoard(ShogiWndMgr mgr)
    {
        GameObject board = mgr.gameBoard = Window("GameBoard", mgr.gameObject);
        GameRes res = Add<GameRes>(board);
        res.loadingObj = mgr.loadingObj;
        res.GameMenuObj = mgr.gameMenuObj;
        res.settingObj = mgr.settingObj;
        res.imgTrans = Resources.Load<Texture2D>("trans");
        res.boardBG = Blank(board, "BoardBG");
        res.dojoT_chrText = Blank(Blank(board, "dojoTalk"), "dojoT_chrText");
        res.pairT_chrText = Blank(Blank(board, "pairTalk"), "pairT_chrText");
        res.board_Root = Blank(board, "Board_Root");
        GameObject up = Blank(res.board_Root, "UpdaiRoot");
        GameObject down = Blank(res.board_Root, "DowndaiRoot");
        Blank(up, "Child0");
        Blank(up, "Child1");
        Blank(down, "Child0");
        Blank(down, "Child1");
        for (int k = 1; k <= 7; k++)
        {
            Make("b_1" + k, up, typeof(UITexture), typeof(BoxCollider), typeof(KomaBoard)).GetComponent<KomaBoard>().KomaType = KomaBoard.KomaBoardType.Up;
            Make("b_0" + k, down, typeof(UITexture), typeof(BoxCollider), typeof(KomaBoard)).GetComponent<KomaBoard>().KomaType = KomaBoard.KomaBoardType.Down;
        }
        res.boardObj = Blank(res.board_Root, "board");
        for (int y = 1; y <= 9; y++)
        {
            for (int x = 1; x <= 9; x++)
            {
                Make("b_" + y + x, res.boardObj, typeof(UITexture), typeof(BoxCollider), typeof(KomaBoard));
            }
        }
        Blank(res.boardObj, "Move_Koma");
        Blank(res.board_Root, "Arrows");

        res.controlButton_Root = Make("ControlButton_Root", board, typeof(UIPanel), typeof(ControlButton_Root));
        BuildControlButtons(res.controlButton_Root);
        res.tr_Root = Make("TR_Root", board, typeof(UIPanel), typeof(TR_Root));
        res.cr_Root = Make("CR_Root", board, typeof(UIPanel), typeof(CR_Root));
        res.event_Root = Make("Event_Root", board, typeof(UIPanel), typeof(Event_Root));
        res.menu_Root = Make("Menu_Root", board, typeof(UIPanel), typeof(Menu_Root));
        res.dMenu_Root = Make("DMenu_Root", board, typeof(UIPanel), typeof(DMenu_Root));
        DMenu_Root dm = res.dMenu_Root.GetComponent<DMenu_Root>();
        dm.dojoObj = mgr.dojoObj;
        dm.saveKifuBtn = Blank(res.dMenu_Root, "DMenuBtn_SaveKifu");
        dm.restartBtn = Blank(res.dMenu_Root, "DMenuBtn_Restart");
        dm.selectCharacterBtn = Blank(res.dMenu_Root, "DMenuBtn_SelectCharacter");
        dm.exitBtn = Blank(res.dMenu_Root, "DMenuBtn_Exit");
        res.pMenu_Root = Make("PMenu_Root", board, typeof(UIPanel), typeof(PMenu_Root));
        PMenu_Root pm = res.pMenu_Root.GetComponent<PMenu_Root>();
        pm.pairObj = mgr.pairObj;
        pm.saveKifuBtn = Blank(res.pMenu_Root, "PMenuBtn_SaveKifu");
        pm.restartBtn = Blank(res.pMenu_Root, "PMenuBtn_Restart");
        pm.selectCharacterBtn = Blank(res.pMenu_Root, "PMenuBtn_SelectCharacter");
        pm.exitBtn = Blank(res.pMenu_Root, "PMenuBtn_Exit");
        res.pMenuWin_Root = Make("PMenuWin_Root", board, typeof(UIPanel), typeof(PMenuWin_Root));
        PMenuWin_Root pw = res.pMenuWin_Root.GetComponent<PMenuWin_Root>();
        pw.pairObj = mgr.pairObj;
        pw.saveKifuBtn = Blank(res.pMenuWin_Root, "PMenuWinBtn_SaveKifu");
        pw.storyBtn = Blank(res.pMenuWin_Root, "PMenuWinBtn_Story");
        res.playerInfo_Root = Make("PlayerInfo_Root", board, typeof(PlayerInfoRootControl));
        res.analysis_Root = Make("Analysis_Root", board, typeof(AnalyticsButton), typeof(AnalysisGraph));

        res.cpuStatus_Root = Blank(board, "cpuStatus_Root");
        // The thinking indicator rests off screen, where ShowCpuStatus hides it.
        Make("cpuThinkStatus", res.cpuStatus_Root, typeof(UIWidget), typeof(ShowCpuStatus)).transform.localPosition = new Vector3(1200f, -29f, 0f);
        res.gameMes_Root = res.gameMesRoot = Blank(board, "gameMes_Root");
        BuildPrefabs(res);
        // The board's parts are hidden until a game shows them, its menu and analysis panels until they are opened.
        res.boardBG.SetActive(false);
        res.board_Root.SetActive(false);
        res.cpuStatus_Root.SetActive(false);
        res.gameMes_Root.SetActive(false);
        res.menu_Root.SetActive(false);
        res.analysis_Root.SetActive(false);
        res.kifuRoot = Blanks(board, "kifuRoot", 2);
        res.playerInfoRoots = Blanks(board, "playerInfoRoots", 2);
        res.boardNum = Blanks(board, "boardNum", 2);
        res.menuButtons = Blanks(board, "menuButtons", 6);
        res.autoGameMode_log = Blanks(board, "autoGameMode_log", 6);
        res.cancelKomaObj = Blanks(board, "cancelKomaObj", 3);
        res.upDaiNum = Blanks(board, "upDaiNum", 8);
        res.downDaiNum = Blanks(board, "downDaiNum", 8);
    }

    static void BuildControlButtons(GameObject root)
    {
        ControlButton_Root cb = root.GetComponent<ControlButton_Root>();
        cb.btn_VSCPU = Blank(root, "btn_VSCPU");
        cb.vsCpuBtns = Row(cb.btn_VSCPU, "btn_showAnalysis", "btn_menu", "btn_hint", "btn_mata");
        cb.btn_VS2P = Blank(root, "btn_VS2P");
        cb.vs2PBtns = Row(cb.btn_VS2P, "btn_menu", "btn_hint", "btn_mata");
        cb.btn_VSPAIR = Blank(root, "btn_VSPAIR");
        cb.vsPairBtns = Row(cb.btn_VSPAIR, "btn_menu", "btn_pass");
        cb.btn_Replay = Blank(root, "btn_Replay");
        cb.vsReplayBtns = Row(cb.btn_Replay, "btn_showAnalysis", "btn_menu", "btn_pauseReplay", "btn_startReplay", "btn_moveNext", "btn_movePrev", "btn_moveLast", "btn_moveFirst");
        // Nothing turns the replay row's touch block on or off, so it rests off (its keys work while it is off).
        Blank(cb.btn_Replay, "BlockTouch").GetComponent<BoxCollider>().enabled = false;
        cb.btn_Input = Blank(root, "btn_Input");
        cb.vsInputBtns = Row(cb.btn_Input, "btn_menu", "btn_movePrev");
        cb.btn_Select = Blank(root, "btn_Select");
        cb.vsSelectBtns = Row(cb.btn_Select, "btn_back", "btn_select");
        cb.btn_Select_02 = Blank(root, "btn_Select_02");
        cb.vsSelect2Btns = Row(cb.btn_Select_02, "btn_back", "btn_startGame");
        cb.btn_Dojo = Blank(root, "btn_Dojo");
        cb.vsDojoBtns = Row(cb.btn_Dojo, "btn_menu", "btn_tip", "btn_mata");
        cb.btn_Tume = Blank(root, "btn_Tume");
        cb.vsTumeBtns = Row(cb.btn_Tume, "btn_select", "btn_next", "btn_mata");
        cb.btn_Room = Blank(root, "btn_Room");
        cb.vsRoomBtns = Row(cb.btn_Room, "btn_exit", "btn_prev", "btn_next");
    }
}
