using System;
using System.IO;
using Game;
using GameExtern;
using UnityEngine;
using Xunit;

// The game on the board, from the game's own entry (the settings' mode and rules, then window 19) to its result.
public class GameTests
{
    // The Main scene with the game's data folder; from the title to the main menu and its first item, the game
    // settings; then the mode and rules as the settings window leaves them.
    internal static StringWriter Start(Global.GAME_MODE mode, int nFirstPlayer = 0, int nLevel = 0)
    {
        StringWriter log = TestHost.Reset();
        TestHost.CopyData();
        Assert.True(Player.Boot());
        Player.Wait(2f);
        foreach (string line in new[] { "Return", "wait 1", "Return", "wait 3", "Return", "wait 2" })
            Player.Play(line);
        Assert.True(ShogiWndMgr.Instance.gameMenuObj.activeSelf, log.ToString());
        Global.g_optionSetInfo.Reset();
        Global.g_playRule = new Global.StRuleSetInfo();
        Global.g_playRule.nFirstPlayer = nFirstPlayer;
        Global.g_playRule.nCpuLevel = nLevel;
        Global.g_userInfo.SetGameMode(mode);
        return log;
    }

    // Window 19 opened as the settings' start button does.
    static void OpenBoard()
    {
        GameSettingWnd.Instance.MyDestroy();
        SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;
        ShogiWndMgr.Instance.SwitchWindow(0, 19);
        Player.Wait(1f);
    }

    internal static void Click(int pos)
    {
        GameEngine.TouchKomaBoard(KomaBoard.getObject(pos, -1).gameObject);
    }

    // Waits until the human may move (the computer's reply has arrived and been drawn).
    internal static bool WaitHumanTurn(float seconds = 30f)
    {
        int mode = 0;
        return Until(() => ShogiDXLib.DoSS_GetStatus(ref mode) == GameEngine.SS_MOVE && GameEngine.MM_IsMyTurn() != 0 &&
            GameEngine.m_eEngineUserMsg == GameEngine.EngineUserMessage.WM_NONE && !GameEngine.blockTouch &&
            GameEngine.m_nStartStatus == 0 && GameRes.g_GameRes.gameMes_Root.transform.childCount == 0, seconds);
    }

    // Runs frames until done, at most the given game time. The engine thinks on its own thread in real time, so
    // while it thinks the frames keep to real time, as in the player.
    internal static bool Until(Func<bool> done, float seconds = 30f)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Player.Wait(0.1f);
            if (done())
                return true;
            if (ShogiDXLib.DoSS_IsThinking() != 0)
                System.Threading.Thread.Sleep(100);
        }
        return false;
    }

    internal static void NoException(StringWriter log)
    {
        Assert.True(EngineHost.Exceptions == 0, log.ToString());
    }

    // On the board from the settings: the human's 7六歩 (the pawn on 7七, row 7 col 3), then the computer's reply.
    static void FirstMoveAndReply(StringWriter log)
    {
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Click(0x73);
        Click(0x63);
        Assert.True(WaitHumanTurn(), log.ToString());
    }

    // A record loaded to continue shows on the SELECT row at its end: A there, then the focused answer, play on
    internal static void PlayOn()
    {
        Player.Play("Return");
        Player.Wait(1f);
        Player.Play("Return");
        Player.Wait(1f);
    }

    internal static void End()
    {
        ShogiDXLib.DoSS_StopThink(0, 1);
    }

    [Fact]
    public void GameAgainstComputerFromSettingsGetsALegalReply()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.True(GameRes.g_GameRes.board_Root.activeSelf);
        // 7六歩: the pawn on 7七 (row 7, col 3) to 7六
        Click(0x73);
        Click(0x63);
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(GameEngine.FU, ShogiDXLib.koma_Board[0x63]);
        GameEngine.MOVE reply = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(reply, 2, 0, 0);
        Assert.True((reply.nSrcKind & GameEngine.MASK_GOTE) != 0, "the reply is the computer's (UP) move");
        Assert.Equal(3, GameEngine.m_sKifuStrings.Count);
        Assert.Equal("▲７六歩", GameEngine.m_sKifuStrings[1]);
        NoException(log);
        End();
    }

    [Fact]
    public void ClockRunningOutLosesTheGameOnTime()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        Global.g_playRule.n1PHaveTime = 1;  // no main time
        Global.g_playRule.n1PBoyomi = 1;    // 10 seconds a move
        FirstMoveAndReply(log);
        int mode = 0;
        Player.Wait(8f);
        Assert.Equal(GameEngine.SS_MOVE, ShogiDXLib.DoSS_GetStatus(ref mode));
        Player.Wait(5f);
        Assert.Equal(GameEngine.SS_INPUT, ShogiDXLib.DoSS_GetStatus(ref mode));
        Assert.True(GameEngine.m_nEndResult == 1, log.ToString());
        Assert.Equal(GameEngine.IDS_TIMEOUT_MAKE, GameEngine.pdoc_m_InfoGame_sGameResult);
        Player.Play("Return");
        Player.Wait(1f);
        Assert.NotNull(GameRes.g_GameRes.gameMes_Root.GetComponentInChildren<GameMesLosePrefab>());
        NoException(log);
        End();
    }

    [Fact]
    public void KouryoUnitCountsDownAndExtendsTheByoyomiOnceThenTheGameIsLostOnTime()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        Global.g_playRule.n1PHaveTime = 1;  // no main time
        Global.g_playRule.n1PBoyomi = 1;    // 10 seconds a move
        Global.g_playRule.n1PTimeCount = 1; // one 考慮 unit of 60 seconds
        FirstMoveAndReply(log);
        int mode = 0;
        Player.Wait(13f);
        Assert.Equal(GameEngine.SS_MOVE, ShogiDXLib.DoSS_GetStatus(ref mode));
        Assert.Equal(0, GameEngine.MM_GetTurnPlayer().m_nRemainKouryoCount);
        // the human's 考慮 label (bottom) counts the unit down, as the byoyomi label counts its own
        UILabel kouryo = GameRes.g_GameRes.playerInfoRoots[1].transform.Find("playerKouryo").GetComponent<UILabel>();
        Assert.Equal((70 - GameRes.g_GameRes.nCountSec).ToString("D2"), kouryo.text);
        Player.Wait(60f);
        Assert.Equal(GameEngine.SS_INPUT, ShogiDXLib.DoSS_GetStatus(ref mode));
        Assert.Equal(GameEngine.IDS_TIMEOUT_MAKE, GameEngine.pdoc_m_InfoGame_sGameResult);
        Assert.Equal("00", kouryo.text);
        NoException(log);
        End();
    }

    // A record whose start position is a mate in one for the human (DOWN): king 5一, pawn 5三, a gold in hand.
    static string MateRecord(Global.GAME_MODE mode)
    {
        GameEngine.KIFU_DATA kifu = new GameEngine.KIFU_DATA();
        kifu.byIniBoard(0, 4, (byte)(GameEngine.OU + GameEngine.MASK_GOTE));
        kifu.byIniBoard(2, 4, (byte)GameEngine.FU);
        kifu.byIniBoard(8, 4, (byte)GameEngine.OU);
        kifu.byIniDownDai[GameEngine.KI] = 1;
        kifu.byIniTurn = (byte)GameEngine.SS_DOWN;
        kifu.chUpPlayer = 1;
        kifu.chUpTime = kifu.chDownTime = unchecked((byte)-2);
        kifu.dwCheckSum = 1;
        string dir = Path.Combine(EngineHost.DataPath, "SaveKifu");
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, "Kifu001.dat");
        using (FileStream f = File.Create(path))
        {
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f,
                new GameEngine.GameData(new Global.StRuleSetInfo(), mode, GameEngine.MM_SENTE.MM_SENTE_1P, kifu));
        }
        return path;
    }

    // The win message stays after the mating key's release, until a key pressed after it shows.
    [Fact]
    public void MateFromALoadedRecordEndsTheGameWithItsResult()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        GameSettingWnd.Instance.MyDestroy();
        GameEngine.OnMenu_LoadKifuForReplay(MateRecord(Global.GAME_MODE.MODE_CPU_NEW));
        Player.Wait(1.5f);
        Assert.Equal(Global.GAME_MODE.MODE_CPU_CONT, Global.g_userInfo.GetGameMode());
        PlayOn();
        Assert.True(WaitHumanTurn(), log.ToString());
        // with the keys: R (to the hand), over to 金, A; back on the board, down to 5二, A; the check message, then the end
        foreach (string keys in new[] { "R", "LeftArrow LeftArrow UpArrow", "Return", "LeftArrow LeftArrow LeftArrow LeftArrow LeftArrow DownArrow", "Return", "wait 2" })
            Player.Play(keys);
        int nMode = 0;
        Assert.Equal(GameEngine.SS_INPUT, ShogiDXLib.DoSS_GetStatus(ref nMode));
        Assert.True(GameEngine.m_nEndResult == 0, log.ToString());
        Assert.Equal(GameEngine.IDS_TUMI, GameEngine.pdoc_m_InfoGame_sGameResult);
        Assert.Equal(2, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_NUM));
        Assert.NotNull(GameRes.g_GameRes.gameMes_Root.GetComponentInChildren<GameMesWinPrefab>());
        Player.Play("Return");
        Player.Wait(0.5f);
        Assert.True(GameRes.g_GameRes.gameMes_Root.transform.childCount == 0, log.ToString());
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.REPLAY, ControlButton_Root.Instance.selectedRoot);
        NoException(log);
        End();
    }

    // Each handicap of the rule page's list (RuleConfig.ruleSetContent_3) in record input: the pieces it takes from UP
    // (rows 1 and 2), and the name the saved record's label gives it.
    [Fact]
    public void EachHandicapOfTheRuleListSetsUpItsPositionAndLabel()
    {
        int[][] taken = { new int[0], new[] { 0x19 }, new[] { 0x11 }, new[] { 0x28 }, new[] { 0x22 }, new[] { 0x19, 0x22 },
            new[] { 0x22, 0x28 }, new[] { 0x11, 0x19, 0x22, 0x28 } };
        string[] names = { "平手", "香落ち", "右香落ち", "角落ち", "飛車落ち", "飛香落ち", "二枚落ち", "四枚落ち" };
        for (int i = 0; i < 8; i++)
        {
            StringWriter log = Start(Global.GAME_MODE.MODE_KIFU_INPUT);
            Global.g_playRule.nTeaihatsu = i;
            OpenBoard();
            int[] empty = Array.FindAll(new[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x22, 0x28 }, sq => ShogiDXLib.koma_Board[sq] == 0);
            Assert.Equal(taken[i], empty);
            // the menu's save: Y, down to 棋譜保存, A; then A on the first slot
            Player.Play("Y");
            Player.Play("DownArrow Return");
            Player.Wait(2f);
            Player.Play("Return");
            Assert.Contains(": " + names[i] + " ", log.ToString());
            NoException(log);
            End();
        }
    }

    // The settings' first page, 棋譜読込（再生）: the record replays with its players (the computer UP, at the top);
    // back in the main menu, the settings window shows its first page's buttons again and they work.
    [Fact]
    public void RecordLoadedForReplayShowsItsPlayersAndTheSettingsWindowItsButtonsAfter()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        MateRecord(Global.GAME_MODE.MODE_CPU_NEW);
        Player.Play("DownArrow Return");
        Player.Wait(2f);
        Player.Play("Return");
        Player.Wait(2f);
        Assert.Equal(Global.GAME_MODE.MODE_KIFU_REPLAY, Global.g_userInfo.GetGameMode());
        Assert.Equal("CPU 入門", GameRes.g_GameRes.playerInfoRoots[0].transform.Find("playerName").GetComponent<UILabel>().text);
        Assert.Equal(GameEngine.GetUserName(), GameRes.g_GameRes.playerInfoRoots[1].transform.Find("playerName").GetComponent<UILabel>().text);
        Resign(5);  // the menu's last item, メインメニューへ
        Player.Wait(2f);
        Assert.True(ShogiWndMgr.Instance.mainMenuObj.activeSelf, log.ToString());
        Player.Play("Return");
        Player.Wait(2f);
        Assert.Equal(1f, GameMenuTab.ME.menuBtnRoot.GetComponent<UIWidget>().alpha);
        Player.Play("UpArrow Return");
        Player.Wait(2f);
        Assert.Equal(GameSettingWnd.WND_LIST.WND_SELOPP, GameSettingWnd.Instance.m_wndSelect);
        NoException(log);
    }

    // The clips the voice (SoundManager's fifth source, m_voice) starts in the given time, in turn.
    static string VoiceClips(float seconds)
    {
        AudioSource voice = SoundManager.m_pYomiSound.GetComponents<AudioSource>()[4];
        string clips = "";
        AudioClip last = null;
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (voice.isPlaying && voice.clip != last)
                clips += (last = voice.clip).name + " ";
            Player.Wait(0.1f);
        }
        return clips;
    }

    // With the option on (IsYomiEnable) a move is read aloud: 先手, its square and its piece; with it off, nothing is.
    [Fact]
    public void MovesAreReadAloudWithTheOptionOnAndNotWithItOff()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_2P_NEW);
        Global.g_optionSetInfo.nYomi = 1;
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Click(0x73);
        Click(0x63);
        // ７六: IDR_WAVE_POS[(7 - 1) * 9 + 6 - 1], loaded as WSD_DATA_064; 歩: IDR_WAVE_GOMA[0], WSD_DATA_087
        Assert.Equal("IDR_WAVE_SENTE_1 WSD_DATA_064 WSD_DATA_087 ", VoiceClips(4f));
        Global.g_optionSetInfo.nYomi = 0;
        Assert.True(WaitHumanTurn(), log.ToString());
        Click(0x37);
        Click(0x47);
        Assert.Equal("", VoiceClips(4f));
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        NoException(log);
        End();
    }

    [Fact]
    public void UndoTakesBackTheHumansMoveAndTheReply()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        FirstMoveAndReply(log);
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        GameEngine.onMataBtnClicked();
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(GameEngine.FU, ShogiDXLib.koma_Board[0x73]);
        Assert.Equal(1, GameEngine.m_sKifuStrings.Count);
        Assert.Equal(GameEngine.DISABLE, GameEngine.m_bNoMata);
        NoException(log);
        End();
    }

    // The hint arrow's ends, as squares (the last arrow drawn under GameRes.arrow_root).
    static int[] ArrowEnds()
    {
        Transform root = GameRes.g_GameRes.arrow_root.transform;
        WMG_Link link = root.GetChild(root.childCount - 1).GetComponent<WMG_Link>();
        return new[] { link.fromNode.GetComponent<KomaBoard>().vIndex, link.toNode.GetComponent<KomaBoard>().vIndex };
    }

    [Fact]
    public void HintKeyDrawsTheEnginesMoveAsOneArrow()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        int nArrows = GameRes.g_GameRes.arrow_root.transform.childCount;
        for (int i = 0; i < 2; i++)
        {
            Player.Play("X");
            Assert.True(WaitHumanTurn(), log.ToString());
            Assert.Equal(nArrows + 1, GameRes.g_GameRes.arrow_root.transform.childCount);
        }
        Assert.True(GameRes.g_GameRes.arrow_root.transform.GetChild(nArrows).gameObject.activeSelf);
        int[] ends = ArrowEnds();
        Assert.Equal(0, ShogiDXLib.koma_Board[ends[0]] & GameEngine.MASK_GOTE);
        Assert.NotEqual(0, ShogiDXLib.koma_Board[ends[0]]);
        Click(ends[0]);
        Click(ends[1]);
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        NoException(log);
        End();
    }

    [Fact]
    public void AnalysisKeyJudgesEachPositionIntoTheTableAndGraph()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        FirstMoveAndReply(log);
        Player.Play("L");
        Player.Wait(0.5f);
        Assert.True(GameRes.g_GameRes.analysis_Root.activeSelf, log.ToString());
        Player.Play("Return");
        Until(() => !AnalyticsButton.Instance.isAnalysing);
        Assert.False(AnalyticsButton.Instance.isAnalysing, log.ToString());
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Transform dots = AnalysisGraph.Instance.graphRoot.transform;
        Assert.Equal(3, dots.childCount);
        for (int i = 0; i <= 2; i++)
        {
            int nValue = int.Parse(GameRes.g_GameRes.containerObjs[i].transform.GetChild(3).GetComponent<UILabel>().text);
            Assert.Equal(nValue, GameEngine.m_MoveArray[i].nValue);
            Assert.Equal(nValue == 0, dots.GetChild(i).localPosition.y == 0f);
        }
        Player.Play("B");
        Player.Wait(0.5f);
        Assert.False(GameRes.g_GameRes.analysis_Root.activeSelf);
        Click(0x77);
        Click(0x67);
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(4, ShogiDXLib.DoSS_GetCurrentPos());
        NoException(log);
        End();
    }

    [Fact]
    public void SavedRecordLoadsBackToReplayOrToPlayOnFromAChosenMove()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        FirstMoveAndReply(log);
        GameEngine.MOVE reply = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(reply, 2, 0, 0);
        // the menu's save: Y, down to 棋譜保存, A; then A on the first slot
        Player.Play("Y");
        Assert.True(GameRes.g_GameRes.menu_Root.activeSelf, log.ToString());
        Player.Play("DownArrow Return");
        Player.Wait(1f);
        Assert.True(SavePanelManager.Instance.gameObject.activeSelf, log.ToString());
        Player.Wait(1f);
        Player.Play("Return");
        string path = SavePanelManager.Instance.GetKifuFileName(1);
        Assert.True(File.Exists(path), log.ToString());
        Player.Play("B");
        End();

        // loaded back for replay (OpenPanelManager's first code)
        GameEngine.OnMenu_LoadKifu(path);
        Player.Wait(1.5f);
        Assert.Equal(Global.GAME_MODE.MODE_KIFU_REPLAY, Global.g_userInfo.GetGameMode());
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.REPLAY, ControlButton_Root.Instance.selectedRoot);
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(2, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));
        Assert.Equal(1, GameEngine.OnController(6, true));
        Player.Wait(0.5f);
        Assert.Equal(2, GameEngine.OnController(6, true));
        Player.Wait(0.5f);
        Assert.Equal(-1, GameEngine.OnController(6, true));
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(GameEngine.FU, ShogiDXLib.koma_Board[0x63]);
        Assert.Equal(reply.nSrcKind, ShogiDXLib.koma_Board[reply.nDstPos] + (reply.nNaru != 0 ? -8 : 0));
        Assert.Equal(1, GameEngine.OnController(2, true));
        Player.Wait(0.5f);
        Assert.Equal(1, ShogiDXLib.DoSS_GetCurrentPos());

        // loaded back to continue (the second code): stepped on the SELECT row, A asks how to go on
        GameEngine.OnMenu_LoadKifuForReplay(path);
        Player.Wait(1.5f);
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.SELECT, ControlButton_Root.Instance.selectedRoot);
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Player.Play("LeftArrow");
        Player.Play("LeftArrow");
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        Player.Play("Return");
        Player.Wait(1f);
        Assert.True(MessageControl.ME.IsActivated(), log.ToString());
        // back (the first answer) to the stepping; then play on from the first move (the third answer, focused)
        Player.Play("LeftArrow LeftArrow Return");
        Player.Wait(1f);
        Assert.False(MessageControl.ME.IsActivated(), log.ToString());
        Player.Play("RightArrow");
        Assert.Equal(1, ShogiDXLib.DoSS_GetCurrentPos());
        PlayOn();
        // at once the game stands at the chosen move: the later move is gone, and a save keeps the record up to it
        Assert.Equal(1, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));
        string path2 = SavePanelManager.Instance.GetKifuFileName(2);
        GameEngine.OnMenu_Save(path2);
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(2, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));
        Assert.Equal(GameEngine.FU, ShogiDXLib.koma_Board[0x63]);
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.VSCPU, ControlButton_Root.Instance.selectedRoot);
        Assert.True(ControlButton_Root.Instance.gameObject.activeSelf, log.ToString());
        End();
        // that save, loaded for replay, holds the chosen move alone
        GameEngine.OnMenu_LoadKifu(path2);
        Player.Wait(1.5f);
        Assert.Equal(1, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));

        // or, loaded again, through the settings (the second answer) the game goes on at the record's end
        GameEngine.OnMenu_LoadKifuForReplay(path);
        Player.Wait(1.5f);
        Player.Play("Return");
        Player.Wait(1f);
        Player.Play("LeftArrow Return");
        Player.Wait(2f);
        Player.Play("Return");
        Player.Wait(2f);
        Player.Play("Return");
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        NoException(log);
        End();
    }

    [Fact]
    public void TwoPlayerGameTakesBothSidesMovesFromTheBoard()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_2P_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.VS2P, ControlButton_Root.Instance.selectedRoot);
        Click(0x73);
        Click(0x63);
        Assert.True(WaitHumanTurn(), log.ToString());
        // 3四歩 for the second player (UP, at the top)
        Assert.Equal(GameEngine.SS_UP, ShogiDXLib.DoSS_GetTurn());
        Click(0x37);
        Click(0x47);
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(GameEngine.FU + GameEngine.MASK_GOTE, ShogiDXLib.koma_Board[0x47]);
        GameEngine.MOVE move = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(move, 1, 0, 0);
        Assert.Equal(0x63, move.nDstPos);
        Assert.Equal(GameEngine.SS_DOWN, ShogiDXLib.DoSS_GetTurn());
        NoException(log);
        End();
    }

    // Resigns through the in-game menu (Y, down to 投了, A, and はい left of the focused いいえ).
    static void Resign(int nItem)
    {
        Player.Play("Y");
        for (int i = 0; i < nItem; i++)
            Player.Play("DownArrow");
        Player.Play("Return");
        Player.Wait(1f);
        Player.Play("LeftArrow Return");
        Player.Wait(1f);
    }

    [Fact]
    public void MenuRotateTurnsTheBoardAndTheGameGoesOn()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        // Y, down to 盤面回転, A, and はい
        Player.Play("Y");
        Player.Play("DownArrow DownArrow DownArrow Return");
        Player.Wait(1f);
        Player.Play("LeftArrow Return");
        Player.Wait(1f);
        Assert.Equal(1, ShogiDXLib.DoSS_IsRotated());
        Assert.False(GameRes.g_GameRes.menu_Root.activeSelf);
        // the human's pawn of 7七 is now seen at the top (the 128 bit), on 3三, and moves down the screen
        Assert.Equal(GameEngine.FU + GameEngine.MASK_GOTE, ShogiDXLib.koma_Board[0x37]);
        Assert.Equal(GameEngine.FU, ShogiDXLib.koma_Board[0x73]);
        Click(0x37);
        Click(0x47);
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(GameEngine.FU + GameEngine.MASK_GOTE, ShogiDXLib.koma_Board[0x47]);
        GameEngine.MOVE move = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(move, 1, 0, 0);
        Assert.Equal(0x63, move.nDstPos);
        NoException(log);
        End();
    }

    [Fact]
    public void RecordStepsWithTheReplayKeysAfterTheGameAndResignIsNoLongerTaken()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        FirstMoveAndReply(log);
        Resign(4);
        Player.Play("Return");
        Player.Wait(1f);
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.REPLAY, ControlButton_Root.Instance.selectedRoot);
        // first, next, last, back: the position and the board follow
        foreach (var step in new[] { Tuple.Create("UpArrow", 0), Tuple.Create("RightArrow", 1), Tuple.Create("DownArrow", 2), Tuple.Create("LeftArrow", 1) })
        {
            Player.Play(step.Item1);
            Player.Wait(0.5f);
            Assert.Equal(step.Item2, ShogiDXLib.DoSS_GetCurrentPos());
            Assert.Equal(step.Item2 == 0 ? GameEngine.FU : 0, ShogiDXLib.koma_Board[0x73]);
        }
        // the auto replay stopped (B) within its start wait does not run
        Player.Play("UpArrow");
        Player.Wait(0.5f);
        Player.Play("Return B");
        Player.Wait(5f);
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        // the auto replay (A) plays on to the end
        Player.Play("UpArrow");
        Player.Wait(0.5f);
        Player.Play("Return");
        Player.Wait(5f);
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(GameEngine.FU, ShogiDXLib.koma_Board[0x63]);
        // the menu's resign once the game is over takes nothing: no second lose message nor 投了
        int nSize = ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_NUM);
        Resign(4);
        Assert.True(GameRes.g_GameRes.gameMes_Root.transform.childCount == 0, log.ToString());
        Assert.Equal(nSize, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_NUM));
        NoException(log);
    }

    [Fact]
    public void DojoGameEndsInTheDojoMenu()
    {
        StringWriter log = Start(Global.GAME_MODE.GAME_MODE_DOJO_NEW);
        int nLose = Global.g_userInfo.GetDojoLose(Global.g_userInfo.GetDojoChara());
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.DOJO, ControlButton_Root.Instance.selectedRoot);
        // the opponent greets at the start, then speaks of the even score after its reply (its third variant has no line)
        UILabel line = GameRes.g_GameRes.dojoT_chrText.GetComponent<UILabel>();
        Assert.Equal(GameEngine.g_sz_dojo_talk[0, 0, 0], line.text);
        Click(0x73);
        Click(0x63);
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Contains(line.text, new[] { GameEngine.g_sz_dojo_talk[0, (int)GameEngine.MOVE_RESULT.DRAW, 0], "" });
        Resign(3);
        Assert.Equal(1, GameEngine.m_nEndResult);
        Assert.Equal(GameEngine.IDS_TORYO, GameEngine.pdoc_m_InfoGame_sGameResult);
        Assert.NotNull(GameRes.g_GameRes.gameMes_Root.GetComponentInChildren<GameMesLosePrefab>());
        string face = WindowTests.Texture(GameRes.g_GameRes.dojoT_chrAvatar), result = line.text;
        Player.Play("Return");
        Player.Wait(1f);
        Assert.True(GameRes.g_GameRes.dMenu_Root.activeSelf, log.ToString());
        Assert.Equal(GameRes.GAME_WND_ID.GAME_WND_DMENU, GameRes.g_GameRes.eGameWndId);
        // the result's face and line stay
        Assert.Equal(new[] { face, result }, new[] { WindowTests.Texture(GameRes.g_GameRes.dojoT_chrAvatar), line.text });
        Assert.Equal(nLose + 1, Global.g_userInfo.GetDojoLose(Global.g_userInfo.GetDojoChara()));
        NoException(log);
        End();
    }

    [Fact]
    public void PairGameTurnsGoHumanComputerPartnerComputerAndEndInThePairMenu()
    {
        StringWriter log = Start(Global.GAME_MODE.GAME_MODE_PAIR_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Assert.Equal(ControlButton_Root.BUTTON_ROOT.VSPAIR, ControlButton_Root.Instance.selectedRoot);
        Assert.Equal(GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN, GameEngine.MM_GetPairTurn());
        Click(0x73);
        Click(0x63);
        // the computer, the partner (on the human's side) and the second computer move; then the human again
        Assert.True(WaitHumanTurn(60f), log.ToString());
        Assert.Equal(4, ShogiDXLib.DoSS_GetCurrentPos());
        GameEngine.MOVE partner = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(partner, 3, 0, 0);
        Assert.Equal(0, partner.nSrcKind & GameEngine.MASK_GOTE);
        Assert.Equal(GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN, GameEngine.MM_GetPairTurn());
        Resign(3);
        // the partner's result face; its line falls outside the talk table, so none is shown
        string face = WindowTests.Texture(GameRes.g_GameRes.pairT_chrAvatar);
        Assert.Equal("", GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text);
        Player.Play("Return");
        Player.Wait(1f);
        Assert.True(GameRes.g_GameRes.pMenu_Root.activeSelf, log.ToString());
        Assert.Equal(GameRes.GAME_WND_ID.GAME_WND_PMENU, GameRes.g_GameRes.eGameWndId);
        Assert.Equal(face, WindowTests.Texture(GameRes.g_GameRes.pairT_chrAvatar));
        NoException(log);
        End();
    }

    [Fact]
    public void PairPassLetsThePartnerPlayTheHumansTurn()
    {
        StringWriter log = Start(Global.GAME_MODE.GAME_MODE_PAIR_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Player.Play("X");
        Assert.Contains(": " + GameEngine.IDS_PAIR_PASS, log.ToString());
        // the partner plays the human's move, then the computer, the partner and the second computer
        Assert.True(WaitHumanTurn(60f), log.ToString());
        Assert.Equal(4, ShogiDXLib.DoSS_GetCurrentPos());
        GameEngine.MOVE partner = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(partner, 1, 0, 0);
        Assert.Equal(0, partner.nSrcKind & GameEngine.MASK_GOTE);
        Assert.Equal(GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN, GameEngine.MM_GetPairTurn());
        NoException(log);
        End();
    }

    // Four moves, paused from the in-game menu (its item 中断, はい), then the mode's window from the main menu and
    // its resume offer (はい): the same moves stand, the level and the clock's rules are the paused game's, play goes on.
    [Theory]
    [InlineData(Global.GAME_MODE.GAME_MODE_DOJO_NEW, "RightArrow RightArrow Return")]
    [InlineData(Global.GAME_MODE.GAME_MODE_PAIR_NEW, "LeftArrow LeftArrow Return")]
    public void PausedDojoOrPairGameResumesWithItsMovesAndRules(Global.GAME_MODE mode, string window)
    {
        StringWriter log = Start(mode, 0, 1);
        Global.g_playRule.n1PHaveTime = 7;  // 10 minutes
        FirstMoveAndReply(log);
        if (Global.IsDojoMode())
        {
            Click(0x77);
            Click(0x67);
            Assert.True(WaitHumanTurn(), log.ToString());
        }
        Assert.Equal(4, ShogiDXLib.DoSS_GetCurrentPos());
        GameEngine.MOVE last = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(last, 4, 0, 0);
        int[] board = (int[])ShogiDXLib.koma_Board.Clone();
        Resign(4);
        Assert.True(ShogiWndMgr.Instance.mainMenuObj.activeSelf, log.ToString());
        Global.g_playRule = new Global.StRuleSetInfo();
        Player.Wait(2f);
        Player.Play(window);
        Player.Wait(3f);
        Player.Play("LeftArrow Return");
        Player.Wait(3f);
        Assert.True(WaitHumanTurn(60f), log.ToString());
        Assert.Equal(4, ShogiDXLib.DoSS_GetCurrentPos());
        GameEngine.MOVE move = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(move, 4, 0, 0);
        Assert.Equal(new[] { last.nSrcPos, last.nDstPos, last.nSrcKind }, new[] { move.nSrcPos, move.nDstPos, move.nSrcKind });
        Assert.Equal(board, ShogiDXLib.koma_Board);
        Assert.Equal(1, Global.g_playRule.nCpuLevel);
        Assert.Equal(7, Global.g_playRule.n1PHaveTime);
        // a pawn's step on, where the computers' random replies left one free
        int sq = 0x71;
        while (ShogiDXLib.koma_Board[sq] != GameEngine.FU || ShogiDXLib.koma_Board[sq - 0x10] != 0)
            sq++;
        Click(sq);
        Click(sq - 0x10);
        Assert.True(WaitHumanTurn(60f), log.ToString());
        Assert.True(ShogiDXLib.DoSS_GetCurrentPos() >= 6, log.ToString());
        NoException(log);
        End();
    }

    [Fact]
    public void TsumeProblemSolvedThroughTRRoot()
    {
        StringWriter log = Start(Global.GAME_MODE.GAME_MODE_TUME);
        GameSettingWnd.Instance.MyDestroy();
        TumeWnd.Instance.g_nTume = 0;
        ShogiWndMgr.Instance.SwitchWindow(8, 19);
        Player.Wait(1.5f);
        Assert.True(TR_Root.Instance.gameObject.activeSelf, log.ToString());
        Assert.Equal(1, TR_Root.Instance.m_nMaxKifu);
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        // 001.dat: 1二歩 (0x39 to 0x29); it may promote, and the answer to 成りますか is yes
        Click(0x39);
        Click(0x29);
        Player.Wait(1.5f);
        Player.Play("Return");
        Player.Wait(2f);
        Assert.True(TR_Root.Instance.m_bCorrectFlag, log.ToString());
        Assert.True(TR_Root.Instance.circleObj.activeSelf);
        Assert.NotEqual(0, Global.g_userInfo.GetTumeFlag(0));
        NoException(log);
        End();
    }

    [Fact]
    public void LessonStepsItsRecordThroughCRRoot()
    {
        StringWriter log = Start(Global.GAME_MODE.GAME_MODE_ROOM);
        GameSettingWnd.Instance.MyDestroy();
        SchoolMenuWnd.g_nRoom = 1;
        Global.g_userInfo.SetRoomCmd(1, 0);
        ShogiWndMgr.Instance.SwitchWindow(7, 19);
        Player.Wait(2f);
        Assert.True(CR_Root.Instance.gameObject.activeSelf, log.ToString());
        for (int i = 0; i < 12 && ShogiDXLib.DoSS_GetCurrentPos() < 6; i++)
        {
            CR_Root.Instance.OnCommand("ID_BTN_ROOM_NEXT");
            Player.Wait(3f);
        }
        Assert.Equal(6, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.True(ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY) >= 6);
        NoException(log);
    }
}
