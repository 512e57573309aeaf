using System.IO;
using System.Linq;
using Game;
using GameExtern;
using UnityEngine;
using Xunit;

// The rules the game on the board rests on, played through the board, the loaded record and the tsume window.
public class RuleTests
{
    const int G = GameEngine.MASK_GOTE;

    // A record loaded as GameTests' mate record is: pieces as (square, piece) pairs, pawns in DOWN's hand, the side
    // to move first, and moves as (from, to, kind) triples; the computer plays UP.
    static StringWriter Load(int[] pieces, int nFu, int nTurn, params int[] moves)
    {
        GameTests.End();
        StringWriter log = GameTests.Start(Global.GAME_MODE.MODE_CPU_NEW);
        GameEngine.KIFU_DATA kifu = new GameEngine.KIFU_DATA();
        for (int i = 0; i < pieces.Length; i += 2)
            kifu.byIniBoard((pieces[i] >> 4) - 1, (pieces[i] & 15) - 1, (byte)pieces[i + 1]);
        kifu.byIniDownDai[GameEngine.FU] = (byte)nFu;
        kifu.byIniTurn = (byte)nTurn;
        kifu.chUpPlayer = 1;
        kifu.chUpTime = kifu.chDownTime = unchecked((byte)-2);
        kifu.nMoves = moves.Length / 3;
        for (int i = 0; i < moves.Length; i++)
            kifu.moveData[i / 3].data[i % 3] = (byte)moves[i];
        string path = Path.Combine(EngineHost.DataPath, "rule.dat");
        using (FileStream f = File.Create(path))
        {
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f,
                new GameEngine.GameData(new Global.StRuleSetInfo(), Global.GAME_MODE.MODE_CPU_NEW, GameEngine.MM_SENTE.MM_SENTE_1P, kifu));
        }
        GameSettingWnd.Instance.MyDestroy();
        GameEngine.OnMenu_LoadKifuForReplay(path);
        Player.Wait(1.5f);
        GameTests.PlayOn();
        return log;
    }

    static void Hand(int kind)
    {
        GameEngine.TouchKomaBoard(KomaBoard.getObject(GameEngine.POS_DAI, kind).gameObject);
    }

    static string Message()
    {
        return MessageControl.ME.IsActivated() ? MessageControl.ME.msgText.GetComponent<UILabel>().text : null;
    }

    static bool WaitEnd()
    {
        int mode = 0;
        GameTests.Until(() => ShogiDXLib.DoSS_GetStatus(ref mode) == GameEngine.SS_INPUT);
        Player.Wait(0.5f);
        return ShogiDXLib.DoSS_GetStatus(ref mode) == GameEngine.SS_INPUT;
    }

    static bool Marked(int pos)
    {
        return KomaBoard.getObject(pos, -1).transform.GetChild(0).GetComponent<UITexture>().mainTexture == GameRes.g_GameRes.imgpMoveMark[0];
    }

    // UP's rook on 5二 pins DOWN's rook on 5七 to its king on 5九; DOWN has a pawn on 7七 and one in hand.
    static readonly int[] Pinned = { 0x19, GameEngine.OU + G, 0x25, GameEngine.HI + G, 0x95, GameEngine.OU, 0x75, GameEngine.HI, 0x73, GameEngine.FU };

    // Picking a pawn in hand marks every empty square but its own pawn's file and the last rank (61 of them, more
    // than the old 9-entry buffer held); the game refuses a drop on either.
    [Fact]
    public void PawnInHandMarksItsDropSquaresAndTheGameRefusesNifuAndADeadDrop()
    {
        StringWriter log = Load(Pinned, 1, GameEngine.SS_DOWN);
        Assert.True(GameTests.WaitHumanTurn(), log.ToString());
        Hand(GameEngine.FU);
        Assert.Equal(1, GameEngine.m_bPick);
        Assert.Equal(61, GameEngine.m_nRoadCnt);
        Assert.True(Marked(0x64) && Marked(0x29));
        Assert.False(Marked(0x63) || Marked(0x13) || Marked(0x14) || Marked(0x25));
        foreach (int pos in new[] { 0x63, 0x14 })
        {
            if (GameEngine.m_bPick == 0)
                Hand(GameEngine.FU);
            GameTests.Click(pos);
            Assert.Equal(0, GameEngine.m_bPick);
            Assert.Equal(0, ShogiDXLib.koma_Board[pos]);
            Assert.Equal(1, ShogiDXLib.koma_nDownDai[GameEngine.FU]);
        }
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        GameTests.NoException(log);
        GameTests.End();
    }

    // An opponent's piece or an empty square picks nothing; the pinned rook marks only its file, and a move off it
    // (leaving its king in check) is refused while one along it is played.
    [Fact]
    public void PinnedRookMovesOnlyAlongThePinAndOtherSquaresPickNothing()
    {
        StringWriter log = Load(Pinned, 1, GameEngine.SS_DOWN);
        Assert.True(GameTests.WaitHumanTurn(), log.ToString());
        foreach (int pos in new[] { 0x25, 0x55 })
        {
            GameTests.Click(pos);
            Assert.Equal(0, GameEngine.m_bPick);
        }
        GameTests.Click(0x75);
        Assert.Equal(new[] { 0x25, 0x35, 0x45, 0x55, 0x65, 0x85 }, GameEngine.m_byRoadPos.Take(GameEngine.m_nRoadCnt).Select(b => (int)b).OrderBy(b => b));
        GameTests.Click(0x74);
        Assert.Equal(GameEngine.HI, ShogiDXLib.koma_Board[0x75]);
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        GameTests.Click(0x75);
        GameTests.Click(0x45);
        Assert.Equal(GameEngine.HI, ShogiDXLib.koma_Board[0x45]);
        Assert.Equal(1, ShogiDXLib.DoSS_GetCurrentPos());
        GameTests.NoException(log);
        GameTests.End();
    }

    // A silver entering the zone may promote: the game asks, naming it, and "no" keeps it a silver. A pawn to the last
    // rank could never move again: no question, it promotes.
    [Fact]
    public void PromotionIsAskedInTheZoneAndForcedOnTheLastRank()
    {
        StringWriter log = Load(new[] { 0x19, GameEngine.OU + G, 0x95, GameEngine.OU, 0x47, GameEngine.GI, 0x23, GameEngine.FU }, 0, GameEngine.SS_DOWN);
        Assert.True(GameTests.WaitHumanTurn(), log.ToString());
        GameTests.Click(0x47);
        GameTests.Click(0x37);
        Assert.Equal("銀は成りますか？", Message());
        Player.Wait(1f);
        Player.Play("RightArrow Return");
        Player.Wait(1f);
        Assert.Equal(GameEngine.GI, ShogiDXLib.koma_Board[0x37]);
        Assert.True(GameTests.WaitHumanTurn(), log.ToString());
        GameTests.Click(0x23);
        GameTests.Click(0x13);
        Assert.Null(Message());
        Assert.Equal(GameEngine.FU + 8, ShogiDXLib.koma_Board[0x13]);
        GameTests.NoException(log);
        GameTests.End();
    }

    // Mate by a dropped pawn (uchifuzume) is allowed on the board and then loses for the one who dropped it.
    [Fact]
    public void MateByADroppedPawnLosesForTheHuman()
    {
        StringWriter log = Load(new[] { 0x11, GameEngine.OU + G, 0x12, GameEngine.KY + G, 0x22, GameEngine.FU + G,
            0x31, GameEngine.KI, 0x95, GameEngine.OU }, 1, GameEngine.SS_DOWN);
        Assert.True(GameTests.WaitHumanTurn(), log.ToString());
        Hand(GameEngine.FU);
        GameTests.Click(0x21);
        Assert.True(WaitEnd(), log.ToString());
        Assert.Equal(GameEngine.FU, ShogiDXLib.koma_Board[0x21]);
        Assert.Equal(1, GameEngine.m_nEndResult);
        Assert.Equal(GameEngine.IDS_BANCHIK_MAKE, GameEngine.pdoc_m_InfoGame_sGameResult);
        Assert.Equal(GameEngine.IDS_UTSUHU_TSUME, Message());
        GameTests.NoException(log);
    }

    // DOWN's rook checks from 9五 / 8五 while UP's king steps between 9一 and 8一: the human's move that brings the
    // checked position a 4th time loses (perpetual check).
    [Fact]
    public void HumansPerpetualCheckLosesAtTheFourthRepetition()
    {
        int[] cycle = { 0x11, 0x12, GameEngine.OU, 0x51, 0x52, GameEngine.HI, 0x12, 0x11, GameEngine.OU, 0x52, 0x51, GameEngine.HI };
        StringWriter log = Load(new[] { 0x11, GameEngine.OU + G, 0x53, GameEngine.HI, 0x95, GameEngine.OU }, 0, GameEngine.SS_DOWN,
            new[] { 0x53, 0x51, GameEngine.HI }.Concat(cycle).Concat(cycle).Concat(cycle.Take(9)).ToArray());
        Assert.True(GameTests.WaitHumanTurn(), log.ToString());
        Assert.Equal(12, ShogiDXLib.DoSS_GetCurrentPos());
        GameTests.Click(0x52);
        GameTests.Click(0x51);
        Assert.True(WaitEnd(), log.ToString());
        Assert.Equal(13, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));
        Assert.Equal(1, GameEngine.m_nEndResult);
        Assert.Equal(GameEngine.IDS_BANCHIK_MAKE, GameEngine.pdoc_m_InfoGame_sGameResult);
        Assert.Equal(GameEngine.IDS_OTE_SENNITITE, Message());
        GameTests.NoException(log);
    }

    // Both kings shuffle; the record ends at the 4th repetition with the computer to move: a draw, and the
    // computer's move is not played.
    [Fact]
    public void RepetitionWithTheComputerToMoveIsADrawAndItsMoveIsNotPlayed()
    {
        int[] cycle = { 0x95, 0x85, GameEngine.OU, 0x15, 0x25, GameEngine.OU, 0x85, 0x95, GameEngine.OU, 0x25, 0x15, GameEngine.OU };
        StringWriter log = Load(new[] { 0x15, GameEngine.OU + G, 0x95, GameEngine.OU }, 0, GameEngine.SS_DOWN,
            cycle.Concat(cycle).Concat(cycle).Concat(cycle.Take(3)).ToArray());
        Assert.True(WaitEnd(), log.ToString());
        Assert.Equal(13, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));
        Assert.Equal(GameEngine.OU + G, ShogiDXLib.koma_Board[0x15]);
        Assert.Equal(2, GameEngine.m_nEndResult);
        Assert.Equal(GameEngine.IDS_SENICHITE, GameEngine.pdoc_m_InfoGame_sGameResult);
        Assert.Equal(GameEngine.IDS_SENNITITE_END, Message());
        GameTests.NoException(log);
    }

    static StringWriter Tsume(byte[] problem = null)
    {
        GameTests.End();
        StringWriter log = GameTests.Start(Global.GAME_MODE.GAME_MODE_TUME);
        if (problem != null)
            File.WriteAllBytes(Application.streamingAssetsPath + "/Contents/data/tume/001.dat", problem);
        GameSettingWnd.Instance.MyDestroy();
        TumeWnd.Instance.g_nTume = 0;
        ShogiWndMgr.Instance.SwitchWindow(8, 19);
        Player.Wait(1.5f);
        return log;
    }

    // Problem 1 (1手詰): the rook's quiet move is no check; the game says so and takes it back.
    [Fact]
    public void TsumeMoveThatGivesNoCheckIsReportedAndTakenBack()
    {
        StringWriter log = Tsume();
        GameTests.Click(0x99);
        GameTests.Click(0x89);
        Player.Wait(1f);
        Assert.Contains("王手になっていません", Message());
        Player.Play("Return");
        Player.Wait(1.5f);
        Assert.Equal(0, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.Equal(GameEngine.HI, ShogiDXLib.koma_Board[0x99]);
        Assert.False(TR_Root.Instance.m_bCorrectFlag);
        GameTests.NoException(log);
        GameTests.End();
    }

    // A 1手詰 with UP's king alone on 5一, DOWN's pawn on 5三 and a gold in hand: the gold dropped on 4一 checks
    // but doesn't mate; the computer escapes and the game reports the move limit passed.
    [Fact]
    public void TsumeCheckThatDoesNotMateIsAnsweredAndReportedOverTheLimit()
    {
        byte[] problem = new byte[116];
        problem[8 + 4] = (byte)(GameEngine.OU + G);
        problem[8 + 9 * 2 + 4] = GameEngine.FU;
        problem[97 + GameEngine.KI] = 1;
        StringWriter log = Tsume(problem);
        Assert.Equal(1, TR_Root.Instance.m_nMaxKifu);
        Hand(GameEngine.KI);
        GameTests.Click(0x16);
        GameTests.Until(() => Message() != null, 20f);
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos());
        Assert.NotEqual(GameEngine.OU + G, ShogiDXLib.koma_Board[0x15]);
        Assert.Contains("制限手数を超え", Message());
        Assert.False(TR_Root.Instance.m_bCorrectFlag);
        GameTests.NoException(log);
        GameTests.End();
    }
}
