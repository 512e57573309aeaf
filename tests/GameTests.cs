using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Game;
using GameExtern;
using UnityEngine;
using Xunit;

// The game on the board, from the game's own entry (the settings' mode and rules, then window 19) to its result.
public class GameTests
{
    // The Main scene with the game's data folder; from the title to the main menu and its first item, the game
    // settings; then the mode and rules as the settings window leaves them.
    static StringWriter Start(Global.GAME_MODE mode, int nFirstPlayer = 0, int nLevel = 0)
    {
        StringWriter log = TestHost.Reset();
        LinkData();
        Player.LoadMainScene();
        Player.Wait(2f);
        Prefabs();
        HandColliders();
        foreach (string line in new[] { "Return", "wait 1", "Return", "wait 1", "Return", "wait 1" })
            Player.Play(line);
        Assert.True(ShogiWndMgr.Instance.gameMenuObj.activeSelf, log.ToString());
        Global.g_optionSetInfo.Reset();
        Global.g_playRule = new Global.StRuleSetInfo();
        Global.g_playRule.nFirstPlayer = nFirstPlayer;
        Global.g_playRule.nCpuLevel = nLevel;
        Global.g_userInfo.SetGameMode(mode);
        return log;
    }

    // The data files, found by walking up from the test assembly or from this source file to the repository's Assets.
    static void LinkData([CallerFilePath] string source = "")
    {
        foreach (string start in new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(source) })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string src = Path.Combine(d.FullName, "Assets", "StreamingAssets");
                if (Directory.Exists(src))
                {
                    CopyDir(src, Path.Combine(EngineHost.DataPath, "StreamingAssets"));
                    return;
                }
            }
        }
        throw new DirectoryNotFoundException("Assets/StreamingAssets");
    }

    static void CopyDir(string src, string dst)
    {
        Directory.CreateDirectory(dst);
        foreach (string f in Directory.GetFiles(src))
            File.Copy(f, Path.Combine(dst, Path.GetFileName(f)));
        foreach (string d in Directory.GetDirectories(src))
            CopyDir(d, Path.Combine(dst, Path.GetFileName(d)));
    }

    // The message prefabs the scene gives GameRes, each with its script, where the player's scene has blanks.
    static void Prefabs()
    {
        GameRes res = GameRes.g_GameRes;
        res.pGameMesStart = Prefab<GameMesStartPrefab>(res.pGameMesStart);
        res.pGameMesWin = Prefab<GameMesWinPrefab>(res.pGameMesWin);
        res.pGameMesLose = Prefab<GameMesLosePrefab>(res.pGameMesLose);
        res.pGameMesDrow = Prefab<GameMesDrowPrefab>(res.pGameMesDrow);
        res.pGameMesOute = Prefab<GameMesOute>(res.pGameMesOute);
        res.pGameMesOuteP = Prefab<GameMesOuteP>(res.pGameMesOuteP);
        res.pFuriKomaRoot = Prefab<ShowFuriKoma>(res.pFuriKomaRoot);
    }

    // The hand squares take touches (KomaBoard.Draw switches their collider).
    static void HandColliders()
    {
        foreach (KomaBoard k in UnityEngine.Object.FindObjectsOfType<KomaBoard>())
            if (k.KomaType != KomaBoard.KomaBoardType.Board && k.GetComponent<BoxCollider>() == null)
                k.gameObject.AddComponent<BoxCollider>();
    }

    static GameObject Prefab<T>(GameObject given) where T : Component
    {
        if (given != null && given.GetComponents<T>().Length > 0)
            return given;
        T c = Resources.Load<T>(typeof(T).Name);
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) != null)
                continue;
            if (f.FieldType == typeof(GameObject[]))
                f.SetValue(c, new[] { 0, 1, 2, 3, 4 }.Select(i => c.transform.Find(f.Name + "_" + i).gameObject).ToArray());
            else if (f.FieldType == typeof(Texture[]))
                f.SetValue(c, new Texture[] { Resources.Load<Texture2D>("t0"), Resources.Load<Texture2D>("t1") });
            else if (f.FieldType == typeof(int[]))
                f.SetValue(c, new int[5]);
            else if (f.FieldType == typeof(GameObject))
                f.SetValue(c, c.transform.Find(f.Name).gameObject);
        }
        return c.gameObject;
    }

    // Window 19 opened as the settings' start button does.
    static void OpenBoard()
    {
        GameSettingWnd.Instance.MyDestroy();
        SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;
        ShogiWndMgr.Instance.SwitchWindow(0, 19);
        Player.Wait(1f);
    }

    static void Click(int pos)
    {
        GameEngine.TouchKomaBoard(KomaBoard.getObject(pos, -1).gameObject);
    }

    // Waits until the human may move (the computer's reply has arrived and been drawn).
    static bool WaitHumanTurn(float seconds = 30f)
    {
        int mode = 0;
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Player.Wait(0.1f);
            if (ShogiDXLib.DoSS_GetStatus(ref mode) == GameEngine.SS_MOVE && GameEngine.MM_IsMyTurn() != 0 &&
                GameEngine.m_eEngineUserMsg == GameEngine.EngineUserMessage.WM_NONE && !GameEngine.blockTouch &&
                GameEngine.m_nStartStatus == 0 && GameRes.g_GameRes.gameMes_Root.transform.childCount == 0)
                return true;
        }
        return false;
    }

    static void NoException(StringWriter log)
    {
        Assert.True(EngineHost.Exceptions == 0, log.ToString());
    }

    static void End()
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

    [Fact]
    public void MateFromALoadedRecordEndsTheGameWithItsResult()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        GameSettingWnd.Instance.MyDestroy();
        GameEngine.OnMenu_LoadKifuForReplay(MateRecord(Global.GAME_MODE.MODE_CPU_NEW));
        Player.Wait(1.5f);
        Assert.Equal(Global.GAME_MODE.MODE_CPU_CONT, Global.g_userInfo.GetGameMode());
        Assert.True(WaitHumanTurn(), log.ToString());
        GameEngine.TouchKomaBoard(KomaBoard.getObject(GameEngine.POS_DAI, GameEngine.KI).gameObject);
        Click(0x25);
        Player.Wait(1f);
        int mode = 0;
        Assert.Equal(GameEngine.SS_INPUT, ShogiDXLib.DoSS_GetStatus(ref mode));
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

    [Fact]
    public void UndoTakesBackTheHumansMoveAndTheReply()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Click(0x73);
        Click(0x63);
        Assert.True(WaitHumanTurn(), log.ToString());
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

    [Fact]
    public void SavedRecordLoadsBackAndReplays()
    {
        StringWriter log = Start(Global.GAME_MODE.MODE_CPU_NEW);
        OpenBoard();
        Assert.True(WaitHumanTurn(), log.ToString());
        Click(0x73);
        Click(0x63);
        Assert.True(WaitHumanTurn(), log.ToString());
        GameEngine.MOVE reply = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(reply, 2, 0, 0);
        // the menu's save: Y, down to 棋譜保存, A; then A on the first slot
        Player.Play("Y");
        Assert.True(GameRes.g_GameRes.menu_Root.activeSelf, log.ToString());
        Player.Play("DownArrow Return");
        Player.Wait(1f);
        Assert.True(SavePanelManager.Instance.gameObject.activeSelf, log.ToString());
        Player.Play("Return");
        string path = SavePanelManager.Instance.GetKifuFileName(1);
        Assert.True(File.Exists(path), log.ToString());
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
        NoException(log);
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
        Assert.Equal(GameEngine.SS_DOWN, ShogiDXLib.DoSS_GetTurn());
        NoException(log);
        End();
    }
}
