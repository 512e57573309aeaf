/*
 * Boots the game and drives its windows with typed key lines, then checks the log the engine
 * writes, the state of globals and singletons, and files saved in the data folder. Each test
 * starts from a reset host with its own temporary folder and log. Most tests go title, then main
 * menu, then a window. They end with Shown, which checks that the window was shown and that no
 * exception was counted. Checks on order compare IndexOf and LastIndexOf of lines in the one log
 * string.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Each window's job, reached from the title through the player's own scene loading and typed keys.
public class WindowTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this initializer gives every test its own
    /// reset host, data folder and log.
    /// </summary>
    StringWriter log = TestHost.Reset();

    /// <summary>
    /// Boot has to succeed before any keys are typed; the two-second wait gives the title time to
    /// come up first.
    /// </summary>
    void Start()
    {
        Assert.True(Player.Boot());
        Player.Wait(2f);
    }

    // Title: new game (play data made, OK), then the main menu.
    void ToMainMenu()
    {
        Start();
        Keys("Return", "wait 1", "Return", "wait 2");
    }

    /// <summary>
    /// Each line goes to Player.Play in the order given, whether it names keys or is a "wait n"
    /// line.
    /// </summary>
    static void Keys(params string[] lines)
    {
        foreach (string line in lines)
        {
            Player.Play(line);
        }
    }

    // The school menu's first item (the menu keeps its last item between visits).
    const string Top = "UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow";

    /// <summary>
    /// Re-read on every access, so each check sees all the output written since the reset.
    /// </summary>
    string Text { get { return log.ToString(); } }

    /// <summary>
    /// A window that logged no "show" line, or any exception counted by the host, fails the test.
    /// The whole log goes into the failure message.
    /// </summary>
    void Shown(string name)
    {
        Assert.True(Text.Contains("show " + name), Text);
        Assert.True(EngineHost.Exceptions == 0, Text);
    }

    /// <summary>
    /// Help pages and quiz questions are told apart by the name of the main texture they show.
    /// </summary>
    internal static string Texture(GameObject go)
    {
        return go.GetComponent<UITexture>().mainTexture.name;
    }

    [Fact]
    public void TitleNewGameMakesPlayDataAndOpensMainMenu()
    {
        ToMainMenu();
        // The main menu has to show after the save-complete message, not before it or in its
        // place.
        Assert.True(Text.IndexOf("show MainMenuPanel") > Text.IndexOf("label msgText: セーブが完了しました。"), Text);
        Assert.True(File.Exists(EngineHost.DataPath + "/SysData.dat"));
        Shown("MainMenuPanel");
    }

    [Fact]
    public void TitleContinueLoadsSavedSettings()
    {
        ToMainMenu();
        // This goes through the settings keys and leaves nBGM at 1 in memory, which the next line
        // checks before anything is reset.
        Keys("LeftArrow Return", "wait 2", "RightArrow", "Return", "wait 2");
        Assert.Equal(1, Global.g_optionSetInfo.nBGM);
        // Clearing the host and the in-memory options means the nBGM of 1 checked after loading
        // can only come from the saved file.
        EngineHost.Reset();
        Global.g_optionSetInfo.Reset();
        Player.LoadMainScene();
        Player.Wait(2f);
        Keys("Return", "wait 1", "Return", "wait 2");
        Assert.Contains("label msgText: ロードが完了しました。", Text);
        Assert.Equal(1, Global.g_optionSetInfo.nBGM);
        Shown("MainMenuPanel");
    }

    // A pause file cut short (a save stopped mid-write) drops the pause data and the title still loads.
    [Fact]
    public void TitleContinueLoadsPastABrokenPauseFile()
    {
        ToMainMenu();
        // This writes only the opening of the pause file, so the dojo pause check below must read
        // 0 rather than fail to load.
        File.WriteAllText(EngineHost.DataPath + "/UserSaveKifu_1.dat", "<ArrayOfGAME_PAUSE_DATA1");
        EngineHost.Reset();
        Player.LoadMainScene();
        Player.Wait(2f);
        Keys("Return", "wait 1", "Return", "wait 2");
        Assert.Contains("label msgText: ロードが完了しました。", Text);
        Assert.Equal(0, Game.GameEngine.IsPauseData((int)Game.GameEngine.PauseData.WSD_DOJO_DATA));
        Shown("MainMenuPanel");
    }

    /// <summary>
    /// It ignores every button, so closing the dialog has no effect but closing it.
    /// </summary>
    class NoAnswer : MessageControlEvent
    {
        public void OnClick_MessageControl(int messageID, int btnIndex) { }
    }

    // A dialog closed by a click before its keys unlock takes no key afterwards: the title's new game keeps its
    // "saved" message open, where the closed dialog's keys would confirm it at once.
    [Fact]
    public void DialogClosedByAClickTakesNoKeyAfterwards()
    {
        Start();
        // This opens an empty dialog with the ignoring handler. The 0.2-second wait keeps the
        // click before its keys unlock.
        MessageControl.OnShowWindow("", 1, 5, new NoAnswer());
        Keys("wait 0.2");
        MessageControl.ME.btns1[0].GetComponent<MessageControlClick>().OnClickButton();
        // Only one Return is sent, and it is taken by the title's new game. The dialog still
        // active after it must be the save message, and the main menu must not have shown.
        Keys("wait 2", "Return", "wait 1");
        Assert.True(MessageControl.ME.IsActivated(), Text);
        Assert.DoesNotContain("show MainMenuPanel", Text);
    }

    [Fact]
    public void TitleHelpTurnsPagesAndReturnsToTitle()
    {
        Start();
        // Two RightArrows from the first page reach page 3.
        Keys("X", "wait 2", "RightArrow", "RightArrow");
        Assert.Equal("manual_03_pc", Texture(HelpWnd.Instance.board));
        // Three LeftArrows from page 3 go 2, 1 and then wrap to the last page, 26.
        Keys("LeftArrow", "LeftArrow", "LeftArrow");
        Assert.Equal("manual_26_pc", Texture(HelpWnd.Instance.board));
        Keys("B", "wait 2");
        Assert.True(Text.LastIndexOf("show StartPanel") > Text.IndexOf("show HelpWnd"), Text);
        Shown("HelpWnd");
    }

    [Fact]
    public void MainMenuBackAsksAndReturnsToTitle()
    {
        ToMainMenu();
        // Return on the dialog's default button leaves the main menu up. Later, LeftArrow and
        // Return take the other button and go back to the title.
        Keys("B", "wait 1", "Return", "wait 1");
        Assert.Contains("label msgText: タイトル画面へ戻ります。\nよろしいですか？", Text);
        Assert.True(ShogiWndMgr.Instance.mainMenuObj.activeSelf);
        Keys("B", "wait 1", "LeftArrow Return", "wait 2");
        Assert.True(ShogiWndMgr.Instance.startObj.activeSelf);
        Assert.False(ShogiWndMgr.Instance.mainMenuObj.activeSelf);
        Shown("StartPanel");
    }

    [Fact]
    public void GameSettingsStartAGameAgainstTheComputer()
    {
        ToMainMenu();
        Keys("Return", "wait 2", "Return", "wait 2", "Return", "wait 2", "Return", "wait 2");
        Assert.Equal(Global.GAME_MODE.MODE_CPU_NEW, Global.g_userInfo.GetGameMode());
        // The window id is read by reflection and compared as an int.
        Assert.Equal(19, (int)ReadCurrentWindow());
        Assert.False(ShogiWndMgr.Instance.gameMenuObj.activeSelf);
        Shown("GameSettingWnd");
    }

    [Fact]
    public void GameSettingsOpenTheRecordList()
    {
        ToMainMenu();
        // DownArrow takes the second item, which opens the record list with code 1.
        Keys("Return", "wait 2", "DownArrow", "Return", "wait 2");
        Assert.True(OpenPanelManager.Instance.gameObject.activeSelf);
        Assert.Equal(1, OpenPanelManager.Instance.codeNumber);
        Shown("OpenPanel");
    }

    [Fact]
    public void DojoChoosesOpponentAndStartsAGame()
    {
        ToMainMenu();
        Keys("RightArrow RightArrow Return", "wait 2", "Return", "wait 2", "Return", "wait 2");
        // The chosen opponent's castle name on the dojo page shows that the opponent was chosen
        // before the game started.
        Assert.Contains("label ChtPrmSt_text_1: 美濃囲", Text);
        Assert.True(Global.IsDojoMode());
        Assert.Equal(19, (int)ReadCurrentWindow());
        Shown("DojoSettingWnd");
    }

    [Fact]
    public void FromTheStartDropsThePausedDojoGamesResumeOffer()
    {
        ToMainMenu();
        // a dojo game paused from its menu (Y, down to 中断, A, はい)
        Keys("RightArrow RightArrow Return", "wait 2", "Return", "wait 2", "Return", "wait 4", "Return", "wait 10",
            "Y", "DownArrow DownArrow DownArrow DownArrow Return", "wait 1", "LeftArrow Return", "wait 3");
        // The dojo game must really have been paused before the new start can be checked to drop
        // it.
        Assert.True(Game.GameEngine.IsPauseData((int)Game.GameEngine.PauseData.WSD_DOJO_DATA) == 1, Text);
        // back to the title (B, はい), はじめから and its overwrite (はい), OK; then the dojo again
        Keys("B", "wait 1", "LeftArrow Return", "wait 3", "LeftArrow Return", "wait 1", "LeftArrow Return", "wait 1",
            "Return", "wait 3", "Return", "wait 3");
        Assert.Equal(0, Game.GameEngine.IsPauseData((int)Game.GameEngine.PauseData.WSD_DOJO_DATA));
        // LastIndexOf gives -1 when the resume offer never appears, so this check also passes when
        // no offer is logged at all.
        Assert.True(Text.LastIndexOf("label msgText: 中断データがあります") < Text.LastIndexOf("show DojoSettingWnd"), Text);
        Shown("DojoSettingWnd");
    }

    [Fact]
    public void PairStartsWithTheStoryScene()
    {
        ToMainMenu();
        // Eight seconds give the story time to reach its first message. X then skips it and closes
        // the event root.
        Keys("LeftArrow LeftArrow Return", "wait 2", "Return", "wait 8");
        Assert.Contains("label msgText: はじめまして。道場へようこそ！", Text);
        Assert.True(ShogiWndMgr.Instance.gameBoard.GetComponent<GameRes>().event_Root.activeSelf);
        Keys("X", "wait 2");
        Assert.False(ShogiWndMgr.Instance.gameBoard.GetComponent<GameRes>().event_Root.activeSelf);
        Assert.True(Global.IsPairMode());
        Shown("Event_Root");
    }

    // The story's skip button clicked again while it closes starts the pair game once.
    [Fact]
    public void StorySkipClickedTwiceLeavesOnce()
    {
        ToMainMenu();
        Keys("LeftArrow LeftArrow Return", "wait 2", "Return", "wait 8");
        // Only the log written after this point is searched, so earlier plays of the same audio
        // don't count.
        int from = Text.Length;
        Event_Root.Instance.OnClickSkipBtn();
        Keys("wait 0.2");
        Event_Root.Instance.OnClickSkipBtn();
        Keys("wait 6");
        // The audio line must appear exactly once after the two clicks; a second match would mean
        // a second departure.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Text.Substring(from), "audio: WSD_DATA_039"));
    }

    // Stored main times of 1 and 16 minutes keep their stored byoyomi and count on the dojo, computer and
    // two-player rule pages.
    [Theory]
    [InlineData(0, "RightArrow RightArrow Return,wait 2,Return")]
    [InlineData(1, "Return,wait 2,Return,wait 2,Return")]
    [InlineData(2, "Return,wait 2,Return,wait 2,DownArrow Return")]
    public void RulePageKeepsTheStoredTimes(int page, string keys)
    {
        ToMainMenu();
        // page picks the stored rule set: 0 for dojo, 1 for the computer and 2 for two players,
        // matching the InlineData key lines.
        Global.StRuleSetInfo[] stored = { Global.g_ruleSetInfo.ruleset_dojo, Global.g_ruleSetInfo.ruleSet_cpu, Global.g_ruleSetInfo.ruleSet_2p };
        Global.StRuleSetInfo r = stored[page];
        r.n1PHaveTime = 1; r.n1PBoyomi = 5; r.n1PTimeCount = 2;
        r.n2PHaveTime = 16; r.n2PBoyomi = 4; r.n2PTimeCount = 6;
        // Each InlineData string splits at commas into separate Player.Play lines.
        Keys(keys.Split(','));
        Keys("wait 2");
        // Writing the page's controls back into the rule set shows whether opening the page
        // changed the six stored values.
        if (page == 0) DojoRuleTab.Instance.SetparamsToRuleSetInfo();
        if (page == 1) RuleSetTabPVC.Instance.SetparamsToRuleSetInfo();
        if (page == 2) RuleSetTabPVP.Instance.SetparamsToRuleSetInfo();
        Assert.Equal(new[] { 1, 5, 2, 16, 4, 6 }, new[] { r.n1PHaveTime, r.n1PBoyomi, r.n1PTimeCount, r.n2PHaveTime, r.n2PBoyomi, r.n2PTimeCount });
    }

    [Fact]
    public void TsumeListsProblemsAndOneIsSolvedWithTheBoardKeys()
    {
        // The tsume list needs the problem files copied into the data folder before the game reads
        // them.
        TestHost.CopyData();
        ToMainMenu();
        Keys("RightArrow Return", "wait 2");
        Assert.Contains("label TR_Qwin_text: 1手詰め", Text);
        Keys("Return", "wait 2");
        Assert.True(ShogiWndMgr.Instance.gameBoard.GetComponent<GameRes>().tr_Root.activeSelf);
        // Problem 1: the cursor from 5九 to the pawn on 1三, picked, put on 1二 and promoted.
        Keys("RightArrow RightArrow RightArrow RightArrow", "UpArrow UpArrow UpArrow UpArrow UpArrow UpArrow", "Return", "UpArrow", "Return", "wait 2", "Return", "wait 2");
        // The correct flag shows the move was taken as the answer, not just played.
        Assert.True(TR_Root.Instance.m_bCorrectFlag, Text);
        Shown("TumeWnd");
    }

    [Fact]
    public void SchoolVideoPlaysAndReturnsToTheMenu()
    {
        ToMainMenu();
        // Top first makes Return pick the first school item, whatever item the menu was left on.
        Keys("RightArrow RightArrow RightArrow Return", "wait 2", Top, "Return", "wait 1");
        Assert.Contains("Video Clip Name = Video/CR_01_C01", Text);
        Keys("wait 2");
        Assert.True(Text.LastIndexOf("show SchoolMenuWnd") > Text.IndexOf("show VideoPlay"), Text);
        Shown("VideoPlay");
    }

    [Fact]
    public void QuizMarksAnswersAndEndsAfterTheLastQuestion()
    {
        ToMainMenu();
        // Three DownArrows from the top select the fourth item, whose first question texture ends
        // 0401.
        Keys("RightArrow RightArrow RightArrow Return", "wait 2", Top, "DownArrow DownArrow DownArrow", "Return", "wait 2");
        QuizWnd quiz = QuizWnd.Instance;
        Assert.Equal("CR2_question_0401", Texture(quiz.m_Question));
        // Return on the default choice marks it right: the right mark's alpha becomes 1.
        Keys("Return", "wait 1");
        Assert.Equal(1f, quiz.m_Right.GetComponent<UITexture>().alpha);
        Keys("Return", "wait 1");
        Assert.Equal("CR2_question_0402", Texture(quiz.m_Question));
        // Two DownArrows pick another choice. The right mark stays hidden and the answer is shown
        // instead.
        Keys("DownArrow DownArrow", "Return", "wait 1");
        Assert.Equal(0f, quiz.m_Right.GetComponent<UITexture>().alpha);
        Assert.Equal(1f, quiz.m_Answer.GetComponent<UITexture>().alpha);
        // Answering the rest closes the quiz, and the school menu shows after it.
        Keys("Return", "wait 1", "DownArrow", "Return", "wait 1", "Return", "wait 2");
        Assert.False(quiz.gameObject.activeSelf);
        Assert.True(Text.LastIndexOf("show SchoolMenuWnd") > Text.IndexOf("show QuizWnd"), Text);
        Shown("QuizWnd");
    }

    [Fact]
    public void LessonRoomGoesOnAfterNoAndExitsToTheSchoolMenuAfterYes()
    {
        // The lesson room reads its records from the copied data folder.
        TestHost.CopyData();
        ToMainMenu();
        Keys("RightArrow RightArrow RightArrow Return", "wait 2", Top, "X", "wait 6");
        Assert.Contains("label msgText: ようこそ、将棋教室へ。", Text);
        Keys("Y", "wait 1", "Return", "wait 2", "Return", "wait 6");
        Assert.Contains("label msgText: じゃあオレいっちばーん！", Text);
        Keys("Y", "wait 1", "LeftArrow Return", "wait 2");
        Assert.True(ShogiWndMgr.Instance.schoolObj.activeSelf);
        Shown("CR_Root");
    }

    [Fact]
    public void SettingChangedIsSavedAndReadBack()
    {
        ToMainMenu();
        // DownArrow reaches the background item, RightArrow sets it to 1 and Return applies it to
        // both the stored options and the engine.
        Keys("LeftArrow Return", "wait 2", "DownArrow", "RightArrow", "Return", "wait 2");
        Assert.Equal(1, Global.g_optionSetInfo.nBgType);
        Assert.Equal(1, Game.GameEngine.m_nBgType);
        Assert.True(ShogiWndMgr.Instance.mainMenuObj.activeSelf);
        // The LeftArrow change is left with B, and the stored background stays 1.
        Keys("LeftArrow Return", "wait 2", "DownArrow", "LeftArrow", "B", "wait 2");
        Assert.Equal(1, Global.g_optionSetInfo.nBgType);
        Shown("MainMenuPanel");
    }

    [Fact]
    public void CreditsOpenAndReturn()
    {
        ToMainMenu();
        Keys("Y", "wait 2", "B", "wait 2");
        Assert.True(Text.LastIndexOf("show MainMenuPanel") > Text.IndexOf("show CreditWnd"), Text);
        Shown("CreditWnd");
    }

    [Fact]
    public void QuitAsksFirst()
    {
        ToMainMenu();
        // Return on the default answer leaves QuitRequested false. LeftArrow then Return confirms,
        // and the host records the quit request.
        Keys("quit", "wait 1", "Return", "wait 1");
        Assert.Contains("label msgText: プログラムを終了してよろしいですか？", Text);
        Assert.False(EngineHost.QuitRequested);
        Keys("quit", "wait 1", "LeftArrow Return", "wait 1");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void WindowTooSmallIsResized()
    {
        Start();
        // After the T line the screen must measure 800 by 450.
        Keys("T", "wait 1");
        Assert.Equal(800, Screen.width);
        Assert.Equal(450, Screen.height);
    }

    [Fact]
    public void ClickShowsTheTouchEffectForAMoment()
    {
        Start();
        // A single mouse press at (100, 100) must add one touch effect under the panel parented to
        // MainGlobal. One second later it must be gone.
        EngineHost.FeedMouse(new Vector3(100f, 100f, 0f));
        Player.Wait(0.1f);
        Transform panel = GameObject.Find("TouchEffectPanel").transform;
        Assert.Same(MainGlobal.me.transform, panel.parent);
        Assert.Equal(1, panel.childCount);
        Assert.NotNull(panel.GetChild(0).GetComponent<TouchEffect>());
        Player.Wait(1f);
        Assert.Equal(0, panel.childCount);
        Assert.True(EngineHost.Exceptions == 0, Text);
    }

    static ShogiWndMgr.APP_WND_ID ReadCurrentWindow()
    {
        // The private field is found by its name as a string, so renaming it makes GetField return
        // null and this line throw.
        return (ShogiWndMgr.APP_WND_ID)typeof(ShogiWndMgr).GetField("eCurrentWndId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ShogiWndMgr.Instance);
    }
}
