/*
 * Reads shogi moves aloud by queuing voice clips and handing them to the shared yomi sound player
 * as one list. Awake fills four clip arrays from numbered files under Resources. YomiAgeGibo and
 * YomiAgeNumber both run the same three steps: YomiAgeStart clears the shared list m_SoundIDs, the
 * method appends clips chosen from its arguments, and YomiAgeEndRealPlay sends the list to
 * SoundManager.m_pYomiSound. The static Instance points at whichever component ran Awake last, and
 * m_bEnable gates stopping, queuing and playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShogiYomiage : MonoBehaviour
{
    //------------------------------------------------------------------
    //	定義
    //------------------------------------------------------------------

    //-------------------------------------------------------------------
    //	通常局面用音源
    //-------------------------------------------------------------------

    private const int WSD_BGM_TITLE = 0x01000000;           // タイトル画面のBGM
    private const int WSD_BGM_SETTING = 0x01000001;           // 設定画面のBGM
    private const int WSD_BGM_GAME_ROOM = 0x01000002;           // 対局室の移動中のBGM
    private const int WSD_BGM_GAME_DOJO = 0x01000003;           // 対局場BGM 一般対局場
    private const int WSD_BGM_GAME_DOJO_KAGAWA = 0x01000004;           // 対局場BGM 香川愛生対局場1
    private const int WSD_BGM_GAME_PAIR_01 = 0x01000005;           // ペア対局所BGM　神秘的な対局場
    private const int WSD_BGM_GAME_PAIR_02 = 0x01000006;           // ペア対局所BGM　神秘的な対局場
    private const int WSD_BGM_TSUME = 0x01000007;           // 詰め将棋画面のBGM
    private const int WSD_BGM_REPLAY = 0x01000008;           // 棋譜のリプレイ画面のBGM

    private const int WSD_START = 0x00;                  // ゲーム開始音
    private const int WSD_WIN = 0x01;                  // 勝ち
    private const int WSD_LOSE = 0x02;                  // 負け
    private const int WSD_DRAW = 0x03;                  // 千日手

    private const int WSD_SE_CHESCLOCK_COUNTDOWN = 0;
    private const int WSD_SE_CHESCLOCK_TIMEUP = 1;

    private const int WSD_SE_SYOGI_CANCEL = 2;
    private const int WSD_SE_SYOGI_CURSOR = 3;
    private const int WSD_SE_SYOGI_GAMECURSOR = 4;
    private const int WSD_SE_SYOGI_MENUOPEN = 5;
    private const int WSD_SE_SYOGI_NO = 6;
    private const int WSD_SE_SYOGI_SET = 7;

    private const int WSD_SE_OK = 8;
    private const int WSD_SE_NG = 9;
    private const int WSD_SE_OUTE = 10;

    ////音源データ
    public AudioClip IDR_WAVE_SENTE_1;            // 先手   5
    public AudioClip IDR_WAVE_SENTE_2;            // 後手   6
    public AudioClip IDR_WAVE_SENTE_3;            // 先手の先  7
    public AudioClip IDR_WAVE_SENTE_4;            // 後手の先    8

    /// <summary>
    /// Awake fills this array from Resources and overwrites anything assigned in the inspector.
    /// Entries 0 to 80 are the board squares and entry 81 is the special position code 100 in
    /// YomiAgeGibo. A file that fails to load leaves a null entry.
    /// </summary>
    public AudioClip[] IDR_WAVE_POS = new AudioClip[82];      //座標   9

    public AudioClip[] IDR_WAVE_GOMA = new AudioClip[15];   //動く駒   87

    public AudioClip[] IDR_WAVE_SETUMEI = new AudioClip[10];   //説明句(成り、投了、不成、その他)  102

    public AudioClip[] IDR_WAVE_NUMBER = new AudioClip[9];   //00〜99秒   112

    ////定数
    private const int SEQ_SE_SYOGI_KOMA_01 = 0;       // 駒音（パシッ）

    //音種類
    private const int WSDSET_BGM = 0x02000000;    //	WaveSoundData 登録 BGM
    private const int WSDSET_SE = 0x02000001;    //	WaveSoundData 登録 SE
    private const int WSDSET_Yomiage = 0x02000002;

    private const int SEQSET_SE = 0x02000003;    //	HSBファイルのSE音源登録 SE

    //音の定義
    //音は6チャンネルまで
    private const int BANK_SE = 0x03000000;           //	SE

    private const int PLAYER_BGM = 0x04000000;           //	BGM
    private const int PLAYER_SE = 0x04000001;           //	SE
    private const int PLAYER_KOMA = 0x04000002;           //	駒音
    private const int PLAYER_YOMIAGE = 0x04000003;           //	読み上げ
    private const int PLAYER_SE2 = 0x04000004;           //	SE2

    private const int WARC_BGM = 0x05000000;            //	mdlファイルのBGM音源登録
    private const int WARC_SE = 0x05000001;            //	mdlファイルのBGM音源登録
    private const int WARC_YOMIAGE = 0x05000002;            //	mdlファイルのBGM音源登録

    /// <summary>
    /// Awake sets this to true. Every method that stops, clears or plays returns at once while it
    /// is false.
    /// </summary>
    bool m_bEnable;

    public static ShogiYomiage Instance;

    public List<AudioClip> m_SoundIDs = null;

    //------------------------------------------------------------------
    //	初期化
    //------------------------------------------------------------------
    void Awake()
    {
        Instance = this;

        m_bEnable = true;
        //音源データ
        for (int i = 0; i < IDR_WAVE_POS.Length; i++)
        {
            // Resource names are padded to three digits, so i = 0 loads WSD_DATA_005 and i = 81
            // loads WSD_DATA_086. The GOMA, SETUMEI and NUMBER loops go on from 087, 102 and 112.
            string TargetName = "Sound/Yomiage/WSD_DATA_" + (i + 5).ToString("D3");
            IDR_WAVE_POS[i] = Resources.Load(TargetName) as AudioClip;
        }
        for (int i = 0; i < IDR_WAVE_GOMA.Length; i++)
        {
            string TargetName = "Sound/Yomiage/WSD_DATA_" + (i + 87).ToString("D3");
            IDR_WAVE_GOMA[i] = Resources.Load(TargetName) as AudioClip;
        }
        for (int i = 0; i < IDR_WAVE_SETUMEI.Length; i++)
        {
            string TargetName = "Sound/Yomiage/WSD_DATA_" + (i + 102).ToString("D3");
            IDR_WAVE_SETUMEI[i] = Resources.Load(TargetName) as AudioClip;
        }
        for (int i = 0; i < IDR_WAVE_NUMBER.Length; i++)
        {
            string TargetName = "Sound/Yomiage/WSD_DATA_" + (i + 112).ToString("D3");
            IDR_WAVE_NUMBER[i] = Resources.Load(TargetName) as AudioClip;
        }
    }
    void Start()
    {
    }

    //------------------------------------------------------------------
    //	処理
    //------------------------------------------------------------------
    void Update()
    {
    }
    //------------------------------------------------------------------
    //  再生停止
    //------------------------------------------------------------------
    public void YomiAgeSoundStop()
    {
        if (!m_bEnable)
        {
            return;
        }

        SoundManager.m_pYomiSound.StopSoundList();
    }

    /// <summary>
    /// The list is cleared before each phrase so that clips from an earlier call are not spoken
    /// again.
    /// </summary>
    private void YomiAgeStart()
    {
        if (!m_bEnable)
        {
            return;
        }
        // リストを削除
        m_SoundIDs.Clear();

    }

    private void YomiAgeEndRealPlay()
    {
        if (!m_bEnable)
        {
            return;
        }
        // ToArray gives the player its own copy of the clips, so the Clear on the next line
        // empties only the queue and not the sequence being played.
        SoundManager.m_pYomiSound.PlaySoundList(m_SoundIDs.ToArray());
        m_SoundIDs.Clear();
    }

    //------------------------------------------------------------------
    //	読み上げ中か判定
    //   戻値：TRUE  再生中
    //         FALSE 再生していない
    //------------------------------------------------------------------
    public bool IsSoundPlay()
    {
        // データ再生中
        if (SoundManager.m_pYomiSound.IsSoundListPlay())
        {
            return true;
        }
        // データ再生中
        if (SoundManager.m_pYomiSound.IsSoundListPlay())
        {
            return true;
        }
        // Returns false only when the yomi player reports that its list is not playing.
        return false;
    }

    public void YomiAgeGame(int nMode)
    {
    }

    public void YomiAgeRule(int nMode)
    {
    }

    /// <summary>
    /// Builds one spoken move in a fixed order: side, square, piece, then descriptive words. nGoma
    /// is 1-based, so values 1 to 15 pick IDR_WAVE_GOMA[0] to [14].
    /// </summary>
    public void YomiAgeGibo(int nSente, int nX, int nY, int nGoma, int nInfo)
    {
        if (!m_bEnable)
        {
            return;
        }

        YomiAgeStart();

        int nPos;

        // An nX of 100 skips the nX*9+nY formula and selects the last position clip,
        // IDR_WAVE_POS[81].
        if (100 == nX)
        {
            nPos = 100;
        }
        else
        {
            // For example, nX = 1 and nY = 1 give 10, which is IDR_WAVE_POS[0]; nX = 9 and nY = 9
            // give 90, which is IDR_WAVE_POS[80].
            nPos = nX * 9 + nY;
        }

        // An nSente of 1 to 4 picks the opening clip; any other value adds no side clip.
        switch(nSente)
        {
            case 1:
                m_SoundIDs.Add(IDR_WAVE_SENTE_1);
                break;
            case 2:
                m_SoundIDs.Add(IDR_WAVE_SENTE_2);
                break;
            case 3:
                m_SoundIDs.Add(IDR_WAVE_SENTE_3);
                break;
            case 4:
                m_SoundIDs.Add(IDR_WAVE_SENTE_4);
                break;
        }

        // 座標
        if (nPos >= 10 && nPos < 100)
        {
            // A position outside 10 to 99 that is not 100 adds no coordinate clip, and the phrase
            // goes on with the piece.
            m_SoundIDs.Add(IDR_WAVE_POS[nPos - 10]);
        }
        else if (nPos == 100)
        {
            m_SoundIDs.Add(IDR_WAVE_POS[81]);
        }

        // 駒種
        m_SoundIDs.Add(IDR_WAVE_GOMA[nGoma - 1]);

        // Each 4-bit group of nInfo, lowest first, adds IDR_WAVE_SETUMEI[group - 1], and the loop
        // stops when the remaining bits are zero. For example, 0x21 adds [0] and then [1], and 0
        // adds no descriptive word.
        for (; nInfo != 0; nInfo >>= 4)
        {
            m_SoundIDs.Add(IDR_WAVE_SETUMEI[(nInfo & 0x0f) - 1]);
        }


        YomiAgeEndRealPlay();
    }
    public void YomiAgeNogori(int nTimeInfo)
    {
    }

    public void YomiAgeNumber(int nNumber)
    {
        if (!m_bEnable)
        {
            return;
        }

        YomiAgeStart();
        // nNumber is 1-based, so values 1 to 9 map to IDR_WAVE_NUMBER[0] to [8].
        m_SoundIDs.Add(IDR_WAVE_NUMBER[nNumber - 1]);
        YomiAgeEndRealPlay();
    }

    public void YomiAgeSecond(int nTimeInfo)
    {
    }
    public void YomiAgeThinkingTime(int nTimeInfo)
    {
    }

    public void YomiAgeTimeInfo(int nTimeInfo)
    {
    }

}
