using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
#if UNITY_SWITCH
using EVNEVAN.AutuSave;
#endif

public class ShogiSaveData : MonoBehaviour
{
    public static ShogiSaveData g_shogiSaveData = null;

    private string IDS_GAME_TITLE = "香川愛生とふたりで将棋 強天怒闘風雷神";
    private string IDS_KIFU_DATA_TITLE = "棋譜データ";
    private string IDS_USER_DATA_TITLE = "%sのプレイデータ";

    private string NEW_DATA_STR = "新規セーブデータ";
    private int m_nLastError;
    private int SLOT_SIZE = 100;
    private int m_nSlotId;

    ///<summary>ユーザー データファイル</summary>
    private string IDS_USER_FILE = "player.dat";
    ///<summary>棋譜スロット ファイル（ローカル）</summary>
    private string IDS_LOCAL_SLOT_FILE = "kifu_local_slot.dat";
    ///<summary>棋譜スロット ファイル（ダウンロード）</summary>
    private string IDS_DOWNLOAD_SLOT_FILE = "kifu_download_slot.dat";
    ///<summary>棋譜ファイル（ローカル）</summary>
    private string IDS_LOCAL_KIFU_FILE = "kifu_local_%03d.dat";
    ///<summary>棋譜ファイル（ダウンロード）</summary>
    private string IDS_DOWNLOAD_KIFU_FILE = "kifu_download_%03d.dat";

    private int USER_DATA_SIZE = 8192;
    private int KIFU_DATA_SIZE = 133120;

    void Awake()
    {
        g_shogiSaveData = this;
    }

    void Start()
    {
        m_nSlotId = -1;        // FALSEでの初期化は不可（作ったデータがダメになる。）
    }

    public void Initialize()
    {
        //	初期化
        m_nLastError = 0;
    }

    /// <summary>
    /// description:セーブデータの終了処理
    /// </summary>
    public void Finalize()
    {
        //	終了処理
    }

    /// <summary>
    /// セーブデータの初期化
    /// </summary>
    public bool InitSaveData()
    {
        //	棋譜スロット初期化
        return InitKifuSlot();
    }

    /// <summary>
    /// 棋譜スロットの初期化
    /// </summary>
    /// <returns></returns>
    public bool InitKifuSlot()
    {
        return false;
    }

    /// <summary>
    /// ユーザー存在確認
    /// </summary>
    /// <returns></returns>
    public bool CheckUserStatus()
    {
        return false;
    }

    /// <summary>
    /// 棋譜セーブ
    /// </summary>
    /// <param name="pbyData">棋譜データ格納 バッファへのポインタ</param>
    /// <param name="nLen">棋譜データ格納 バッファのサイズ</param>
    /// <param name="pszKifuTitle">棋譜タイトル名 または  棋譜ファイル名</param>
    /// <param name="pszContentInfo">浦一文を登録する</param>
    /// <param name="nSlotId">スロットID</param>
    /// <returns></returns>
    public bool SaveKifu(GameObject pbyData, int nLen, string pszKifuTitle, string pszContentInfo, string osTime, int nSlotId)
    {
        return false;
    }

    /// <summary>
    /// ローカルデータ・ネットワークデータから棋譜を読み込むための処理
    /// </summary>
    /// <param name="pbyData">棋譜データを受け取るを受け取る変数</param>
    /// <param name="nLen">棋譜データのサイズ</param>
    /// <param name="nSlotId">スロットID -1=NETのデータをロードする</param>
    /// <returns></returns>
    public bool LoadKifu(GameObject pbyData, int nLen, int nSlotId)
    {
        return false;
    }

    /// <summary>
    /// ローカルデータの棋譜補を削除する
    /// </summary>
    public bool DeleteKifu()
    {
        return false;
    }

    /// <summary>
    /// ユーザーデータ削除
    /// </summary>
    public bool DeleteUserData()
    {
        return false;
    }

    /// <summary>
    /// ローカルデータの棋譜情報を取得する
    /// </summary>
    /// <param name="pbyData">棋譜情報を返すバッファ</param>
    /// <returns>TRUE：成功、FALSE：失敗</returns>
    public bool LoadLocalKifuSlot(GameObject pbyData)
    {
        return false;
    }

    /// <summary>
    /// ダウンロードデータの棋譜情報を取得する
    /// </summary>
    /// <param name="pbyData">棋譜情報を返すバッファ</param>
    /// <returns>TRUE：成功、FALSE：失敗</returns>
    public bool LoadDownloadKifuSlot(GameObject pbyData)
    {
        return false;
    }

    /// <summary>
    /// スロットデータを一時バッファに退避する
    /// </summary>
    /// <returns>空のスロットバッファ</returns>
    public string CreateSlotBuffer()
    {
        return string.Empty;
    }

    /// <summary>
    /// スロットデータバッファを開放する
    /// </summary>
    /// <param name="pSlotBuffer">スロットデータ記憶バッファのポインタ</param>
    /// <returns>なし</returns>
    public void DeleteSlotBuffer(ref string pSlotBuffer)
    {
    }

    private int GetLastError()
    {
        return m_nLastError;
    }

    public void SaveAllUserData()
    {
        SaveSysData();
    }

    public void InitAllUserData()
    {
        Game.GameEngine.m_sysData.Reset();
        Global.g_optionSetInfo.Reset();
        Global.g_ruleSetInfo.Reset();
        Global.g_userInfo.Reset();
        Global.g_ratingInfo.Reset();
        PlayerPrefs.SetInt("m_bPauseData0", 0);
        PlayerPrefs.SetInt("m_bPauseData1", 0);
        SaveAllUserData();
    }
    public bool CheckAllUserData()
    {
        if (CheckSysData() == false)
        {
            return false;
        }
        return true;
    }

    public void LoadAllUserData()
    {
        LoadSysData();
    }

    public void SaveSysData()
    {
        Game.GameEngine.m_sysData.m_option = Global.g_optionSetInfo;
        Game.GameEngine.m_sysData.m_InfoRule = Global.g_ruleSetInfo;
        Game.GameEngine.m_sysData.m_infoRating = Global.g_ratingInfo;
        Game.GameEngine.m_sysData.m_infoUser = Global.g_userInfo;
#if UNITY_SWITCH
        AutoSaveDataSlot slot = Swtich_SaveData.GetSlot(8, true);
        slot.Delete();
        slot.Write(Game.GameEngine.m_sysData.GetBytes());
#else
        File.WriteAllBytes(Application.dataPath + "/SysData.dat", Game.GameEngine.m_sysData.GetBytes());
#endif

        Debug.Log("Save SysData");

        // 中断データをファイルに保存
        string pauseFilePath = Application.dataPath + "/UserSaveKifu_1.dat";
        FileStream pauseFile;
        if (File.Exists(pauseFilePath))
        {
            pauseFile = File.OpenWrite(pauseFilePath);
            pauseFile.SetLength(0);
        }
        else
        {
            pauseFile = File.Create(pauseFilePath);
        }

        var kifuPause = Game.GameEngine.m_sysData.m_kifuPause;
        Game.GameEngine.GAME_PAUSE_DATA1[] pauseData = new Game.GameEngine.GAME_PAUSE_DATA1[2];
        for (int i = 0; i < 2; i++)
        {
            pauseData[i] = new Game.GameEngine.GAME_PAUSE_DATA1();
            if (kifuPause[i].m_rule != null)
            {
                pauseData[i].m_rule.nCpuLevel = kifuPause[i].m_rule.nCpuLevel;
                pauseData[i].m_rule.nFirstPlayer = kifuPause[i].m_rule.nFirstPlayer;
                pauseData[i].m_rule.nTeaihatsu = kifuPause[i].m_rule.nTeaihatsu;
                pauseData[i].m_rule.n1PHaveTime = kifuPause[i].m_rule.n1PHaveTime;
                pauseData[i].m_rule.n1PBoyomi = kifuPause[i].m_rule.n1PBoyomi;
                pauseData[i].m_rule.n1PTimeCount = kifuPause[i].m_rule.n1PTimeCount;
                pauseData[i].m_rule.n2PHaveTime = kifuPause[i].m_rule.n2PHaveTime;
                pauseData[i].m_rule.n2PBoyomi = kifuPause[i].m_rule.n2PBoyomi;
                pauseData[i].m_rule.n2PTimeCount = kifuPause[i].m_rule.n2PTimeCount;
                pauseData[i].m_gameMode = kifuPause[i].m_gameMode;
                pauseData[i].m_furikomaResult = kifuPause[i].m_furikomaResult;
                pauseData[i].m_fNoMata = kifuPause[i].m_fNoMata;
                pauseData[i].m_fNoHint = kifuPause[i].m_fNoHint;
                pauseData[i].m_fNo3Mode = kifuPause[i].m_fNo3Mode;
                pauseData[i].m_nJongjokRand = kifuPause[i].m_nJongjokRand;
                pauseData[i].m_kifuData.dwCheckSum = kifuPause[i].m_kifuData.dwCheckSum;
                pauseData[i].m_kifuData.byDifficulty = kifuPause[i].m_kifuData.byDifficulty;
                pauseData[i].m_kifuData.byDiverCount = kifuPause[i].m_kifuData.byDiverCount;
                pauseData[i].m_kifuData.chUpPlayer = kifuPause[i].m_kifuData.chUpPlayer;
                pauseData[i].m_kifuData.chDownPlayer = kifuPause[i].m_kifuData.chDownPlayer;
                pauseData[i].m_kifuData.byIniBoardX2 = kifuPause[i].m_kifuData.byIniBoardX2;
                pauseData[i].m_kifuData.byIniUpDai = kifuPause[i].m_kifuData.byIniUpDai;
                pauseData[i].m_kifuData.byIniDownDai = kifuPause[i].m_kifuData.byIniDownDai;
                pauseData[i].m_kifuData.byIniTurn = kifuPause[i].m_kifuData.byIniTurn;
                pauseData[i].m_kifuData.chUpLevel = kifuPause[i].m_kifuData.chUpLevel;
                pauseData[i].m_kifuData.chDownLevel = kifuPause[i].m_kifuData.chDownLevel;
                pauseData[i].m_kifuData.chTeai = kifuPause[i].m_kifuData.chTeai;
                pauseData[i].m_kifuData.chUpTime = kifuPause[i].m_kifuData.chUpTime;
                pauseData[i].m_kifuData.chDownTime = kifuPause[i].m_kifuData.chDownTime;
                pauseData[i].m_kifuData.chUpByoyomi = kifuPause[i].m_kifuData.chUpByoyomi;
                pauseData[i].m_kifuData.chDownByoyomi = kifuPause[i].m_kifuData.chDownByoyomi;
                pauseData[i].m_kifuData.chUpKouryo = kifuPause[i].m_kifuData.chUpKouryo;
                pauseData[i].m_kifuData.chDownKouryo = kifuPause[i].m_kifuData.chDownKouryo;
                pauseData[i].m_kifuData.byUnUsed = kifuPause[i].m_kifuData.byUnUsed;
                pauseData[i].m_kifuData.nMoves = kifuPause[i].m_kifuData.nMoves;
                for (int move = 0; move < 410; move++)
                {
                    if (pauseData[i].m_kifuData.moveData[move] == null)
                    {
                        pauseData[i].m_kifuData.moveData[move] = new Game.GameEngine.MOVE_DATA1();
                    }
                    if (kifuPause[i].m_kifuData.moveData[move] == null)
                    {
                        kifuPause[i].m_kifuData.moveData[move] = new Game.GameEngine.MOVE_DATA();
                    }
                    pauseData[i].m_kifuData.moveData[move].data = kifuPause[i].m_kifuData.moveData[move].data;
                }
            }
        }

        DataContractSerializer serializer = new DataContractSerializer(typeof(Game.GameEngine.GAME_PAUSE_DATA1[]));
        serializer.WriteObject(pauseFile, pauseData);
        pauseFile.Close();
    }
    public bool CheckSysData()
    {
#if UNITY_SWITCH
        Game.GameEngine.m_sysData.Load(Swtich_SaveData.GetSlot(8, true).ReadBytes(true));

        if (Swtich_SaveData.GetSlot(8, true).readCheckFlag)
            return true;
        else
            return false;
#else
        return File.Exists(Application.dataPath + "/SysData.dat");
#endif
    }

    public void LoadSysData()
    {
#if UNITY_SWITCH

        if (Swtich_SaveData.GetSlot(8, true).readCheckFlag)
        {
            Game.GameEngine.m_sysData.Load(Swtich_SaveData.GetSlot(8, true).ReadBytes(true));
#else
        if (CheckSysData())
        {
            Game.GameEngine.m_sysData.Load(File.ReadAllBytes(Application.dataPath + "/SysData.dat"));
#endif
            Global.g_optionSetInfo = Game.GameEngine.m_sysData.m_option;
            Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;
            Global.g_ratingInfo = Game.GameEngine.m_sysData.m_infoRating;
            Global.g_userInfo = Game.GameEngine.m_sysData.m_infoUser;

            // 中断データをファイルから読み込む
            string pauseFilePath = Application.dataPath + "/UserSaveKifu_1.dat";
            FileStream pauseFile;
            if (File.Exists(pauseFilePath))
            {
                pauseFile = File.OpenRead(pauseFilePath);
            }
            else
            {
                for (int slotNo = 0; slotNo < 2; slotNo++)
                {
                    Game.GameEngine.m_sysData.m_bPauseData[slotNo] = 0;
                    PlayerPrefs.SetInt("m_bPauseData" + slotNo.ToString(), 0);
                }
                return;
            }

            try
            {
            DataContractSerializer serializer = new DataContractSerializer(typeof(Game.GameEngine.GAME_PAUSE_DATA1[]));
            Game.GameEngine.GAME_PAUSE_DATA1[] pauseData = (Game.GameEngine.GAME_PAUSE_DATA1[])serializer.ReadObject(pauseFile);
            var kifuPause = Game.GameEngine.m_sysData.m_kifuPause;
            for (int i = 0; i < 2; i++)
            {
                if (kifuPause[i].m_rule == null)
                {
                    kifuPause[i].m_rule = new Global.StRuleSetInfo();
                }
                if (kifuPause[i].m_kifuData == null)
                {
                    kifuPause[i].m_kifuData = new Game.GameEngine.KIFU_PAUSE_DATA();
                }
                kifuPause[i].m_rule.nCpuLevel = pauseData[i].m_rule.nCpuLevel;
                kifuPause[i].m_rule.nFirstPlayer = pauseData[i].m_rule.nFirstPlayer;
                kifuPause[i].m_rule.nTeaihatsu = pauseData[i].m_rule.nTeaihatsu;
                kifuPause[i].m_rule.n1PHaveTime = pauseData[i].m_rule.n1PHaveTime;
                kifuPause[i].m_rule.n1PBoyomi = pauseData[i].m_rule.n1PBoyomi;
                kifuPause[i].m_rule.n1PTimeCount = pauseData[i].m_rule.n1PTimeCount;
                kifuPause[i].m_rule.n2PHaveTime = pauseData[i].m_rule.n2PHaveTime;
                kifuPause[i].m_rule.n2PBoyomi = pauseData[i].m_rule.n2PBoyomi;
                kifuPause[i].m_rule.n2PTimeCount = pauseData[i].m_rule.n2PTimeCount;
                kifuPause[i].m_gameMode = pauseData[i].m_gameMode;
                kifuPause[i].m_furikomaResult = pauseData[i].m_furikomaResult;
                kifuPause[i].m_fNoMata = pauseData[i].m_fNoMata;
                kifuPause[i].m_fNoHint = pauseData[i].m_fNoHint;
                kifuPause[i].m_fNo3Mode = pauseData[i].m_fNo3Mode;
                kifuPause[i].m_nJongjokRand = pauseData[i].m_nJongjokRand;
                kifuPause[i].m_kifuData.dwCheckSum = pauseData[i].m_kifuData.dwCheckSum;
                kifuPause[i].m_kifuData.byDifficulty = pauseData[i].m_kifuData.byDifficulty;
                kifuPause[i].m_kifuData.byDiverCount = pauseData[i].m_kifuData.byDiverCount;
                kifuPause[i].m_kifuData.chUpPlayer = pauseData[i].m_kifuData.chUpPlayer;
                kifuPause[i].m_kifuData.chDownPlayer = pauseData[i].m_kifuData.chDownPlayer;
                kifuPause[i].m_kifuData.byIniBoardX2 = pauseData[i].m_kifuData.byIniBoardX2;
                kifuPause[i].m_kifuData.byIniUpDai = pauseData[i].m_kifuData.byIniUpDai;
                kifuPause[i].m_kifuData.byIniDownDai = pauseData[i].m_kifuData.byIniDownDai;
                kifuPause[i].m_kifuData.byIniTurn = pauseData[i].m_kifuData.byIniTurn;
                kifuPause[i].m_kifuData.chUpLevel = pauseData[i].m_kifuData.chUpLevel;
                kifuPause[i].m_kifuData.chDownLevel = pauseData[i].m_kifuData.chDownLevel;
                kifuPause[i].m_kifuData.chTeai = pauseData[i].m_kifuData.chTeai;
                kifuPause[i].m_kifuData.chUpTime = pauseData[i].m_kifuData.chUpTime;
                kifuPause[i].m_kifuData.chDownTime = pauseData[i].m_kifuData.chDownTime;
                kifuPause[i].m_kifuData.chUpByoyomi = pauseData[i].m_kifuData.chUpByoyomi;
                kifuPause[i].m_kifuData.chDownByoyomi = pauseData[i].m_kifuData.chDownByoyomi;
                kifuPause[i].m_kifuData.chUpKouryo = pauseData[i].m_kifuData.chUpKouryo;
                kifuPause[i].m_kifuData.chDownKouryo = pauseData[i].m_kifuData.chDownKouryo;
                kifuPause[i].m_kifuData.byUnUsed = pauseData[i].m_kifuData.byUnUsed;
                kifuPause[i].m_kifuData.nMoves = pauseData[i].m_kifuData.nMoves;
                for (int move = 0; move < 410; move++)
                {
                    if (kifuPause[i].m_kifuData.moveData[move] == null)
                    {
                        kifuPause[i].m_kifuData.moveData[move] = new Game.GameEngine.MOVE_DATA();
                    }
                    kifuPause[i].m_kifuData.moveData[move].data = pauseData[i].m_kifuData.moveData[move].data;
                }
            }
            }
            catch (System.Exception)
            {
                for (int slotNo = 0; slotNo < 2; slotNo++)
                {
                    Game.GameEngine.ErasePauseData(slotNo);
                }
            }
            finally
            {
                pauseFile.Close();
            }
        }
        else
        {
            Game.GameEngine.m_sysData.Reset();
            Global.g_optionSetInfo = Game.GameEngine.m_sysData.m_option;
            Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;
            Global.g_ratingInfo = Game.GameEngine.m_sysData.m_infoRating;
            Global.g_userInfo = Game.GameEngine.m_sysData.m_infoUser;
        }
    }

    


    #region GlobalData
    //　オプションデータセーブ&ロード処理
    public void SaveOptionSetInfo()
    {
#if UNITY_SWITCH
        Swtich_SaveData.GetSlot(1, true).Delete();
        Swtich_SaveData.GetSlot(1, true).Write(Global.g_optionSetInfo.GetBytes());

        if (Swtich_SaveData.GetSlot(1).readCheckFlag)
        {
        }
        else
        {
            Global.g_optionSetInfo.Reset();
            Global.g_optionSetInfo.DebugLog();
        }
#endif
    }
    //  ルールデータセーブ&ロード処理
    public void SaveRuleSetInfo()
    {
#if UNITY_SWITCH
        Swtich_SaveData.GetSlot(2, true).Delete();
        Swtich_SaveData.GetSlot(2, true).Write(Global.g_ruleSetInfo.GetBytes());
        Debug.Log(Swtich_SaveData.GetSlot(2).readCheckFlag);
        if (Swtich_SaveData.GetSlot(2).readCheckFlag)
        {
        }
        else
        {
            Global.g_ruleSetInfo.Reset();
            Debug.LogError("Save RuleSetInfo");
            Global.g_ruleSetInfo.DebugLog();
        }
#else
        Debug.Log("SaveRuleSetInfo Success");

        if (PlayerPrefs.HasKey("RuleSetInfo"))
        {
        }
        else
        {
            Global.g_ruleSetInfo.Reset();
        }
#endif
    }

    public bool CheckRuleSetInfo()
    {
#if UNITY_SWITCH
        if (Swtich_SaveData.GetSlot(2, true).readCheckFlag)
        {
            return true;
        }
        else
#endif
            return false;
    }

    public void LoadRuleSetInfo()
    {
#if !UNITY_SWITCH
        if (PlayerPrefs.HasKey("RuleSetInfo"))
#else
        if (Swtich_SaveData.GetSlot(2, true).readCheckFlag)
#endif
        {
            Debug.LogError("Load RuleSetInfo");
        }
        else
        {
            Debug.Log("LoadRuleSetInfo fail");
            Global.g_ruleSetInfo.Reset();
        }
    }

    //  ユーザーデータセーブ&ロード処理
    public void SaveUserInfo()
    {
#if UNITY_SWITCH
        Swtich_SaveData.GetSlot(3, true).Delete();
        Swtich_SaveData.GetSlot(3, true).Write(Global.g_userInfo.GetBytes());
        Debug.Log(Swtich_SaveData.GetSlot(3, true).readCheckFlag);

        if (Swtich_SaveData.GetSlot(3, true).readCheckFlag)
        {
        }
        else
        {
            Global.g_userInfo.Reset();
            Debug.LogError("~~~~~~~~~~ UserData to Save ~~~~~~~");
            Global.g_userInfo.DebugLog();
        }
#else
        Debug.Log("SaveUserInfo Success");
        if (PlayerPrefs.HasKey("UserInfo"))
        {

        }
        else
        {
            Global.g_userInfo.Reset();
        }
#endif
    }

    //レイティングセーブ&ロード
    public void SaveRatingInfo()
    {
#if UNITY_SWITCH
        Swtich_SaveData.GetSlot(4 ,true).Delete();
        Swtich_SaveData.GetSlot(4, true).Write(Global.g_ratingInfo.GetBytes());
        Debug.Log("Save RatingInfo");
#endif
    }


    public bool CheckRatingInfo()
    {
#if UNITY_SWITCH
        Global.g_ratingInfo.Load(Swtich_SaveData.GetSlot(4, true).ReadBytes(true));

        if (Swtich_SaveData.GetSlot(4, true).readCheckFlag)
            return true;
#endif
        return false;
    }

    public void LoadRatingInfo()
    {
#if UNITY_SWITCH
        if (Swtich_SaveData.GetSlot(4, true).readCheckFlag)
        {
            Global.g_ratingInfo.Load(Swtich_SaveData.GetSlot(4, true).ReadBytes(true));
            Debug.Log("Load RatingInfo");
        }
        else
        {
            Debug.Log("LoadRatingInfo fail");
            Global.g_ratingInfo.Reset();
        }
#endif
    }

    #endregion
}
