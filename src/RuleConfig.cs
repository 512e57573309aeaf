using UnityEngine;

public class RuleConfig : MonoBehaviour
{
    public const int MAX_CPU_LEVEL = 16;
    public const int MAX_DOJO_LEVEL = 2;
    public const int MAX_DOJO_CHARA = 8;
    public const int MAX_RATING_LIST = 9;

    //初期状態の設定
    public static int[] RULE_MAX = {
            16, 3, 8, 17, 7, 11, 18, 8, 12
    };

    //新設　【ルール設定２P】の数値
    public static int RULE_2P_SAME_HAVETIME = RULE_MAX[6] - 1;
    public static int RULE_2P_SAME_BOYOMI = RULE_MAX[7] - 1;
    public static int RULE_2P_SAME_TIMECOUNT = RULE_MAX[8] - 1;
    public static readonly int[] RULE_TAB_NUM ={
					3, 3, 1, 3
    };
    public static readonly int[,] RULE_TAB_ITEM_NUM = {
            { 3, 3, 3}, // プレイヤーの強さ    持ち時間秒数   手番持ち時間秒読み
            { 2, 3, 3}, // プレイヤーの手番   手番持ち時間秒数   手番持ち時間秒読み
            { 1, 0, 0}, // ドン勝ち          後手持分対局数    
            { 2, 3, 3}, //自分持ち時間  自分秒読み 自分考慮６回
        };
    public static int[,,] RULE_OPID_ARRAY = {
             { 
				{ 0, 1, 2},  // プレイヤーの強さ    持ち時間秒数   手番持ち時間秒読み
				{ 3, 4, 5},  // プレイヤーの手番    手番持ち時間秒数   手番持ち時間秒読み
				{ 6, 7, 8},  // ドン勝ち           後手持分対局数   何かしらの@ Null
			},
			{ 
				{ 1, 2, -1},  // プレイヤーの手番   手番持ち時間秒数   手番持ち時間秒読み
				{ 3, 4, 5},   // プレイヤーの手番   手番持ち時間秒数   手番持ち時間秒読み
				{ 6, 7, 8},   // ドン勝ち          後手持分対局数   何かしらの@ Null
			},
			{ 
				{ 2, -1, -1},  // ドン勝ち          後手持分対局数   何かしらの@ Null
				{ -1, -1, -1}, // ドン勝ち          後手持分対局数   何かしらの@ Null
				{ -1, -1, -1}, // ドン勝ち          後手持分対局数   何かしらの@ Null
			},
			{ 
				{ 1, 2, -1},  // プレイヤーの手番   手番持ち時間秒数   手番持ち時間秒読み //手前　持ち時間
				{ 3, 4, 5},   // プレイヤーの手番   手番持ち時間秒数   手番持ち時間秒読み //手前　秒読み
				{ 6, 7, 8},   // ドン勝ち          後手持分対局数   何かしらの@ Null  //手前　考慮
			},
	};

    public static string[] ruleSetTitle_1 = {
        //-----"Dojoの強さ"-----
	    "D4_Set_Text_01_01",
        //-----"Playerの手番"
	    "D4_Set_Text_02_01",
        //-----"ハンディキャップ"
	    "D4_Set_Text_03_01",
        //-----"自分の持ち時間(分)" ----　引数の未使用数が 3
	    "D4_Set_Text_04_01",
        //-----"自分の秒読み(秒)" ----　引数の未使用数が 3
	    "D4_Set_Text_05_01",
        //-----"自分の考慮モード(回)" ----　引数の未使用数が 3
	    "D4_Set_Text_06_01",
        //-----周りの持ち時間(分)" ----　引数の未使用数が 3
	    "D4_Set_Text_07_01",
        //-----"周りの秒読み(秒)" ----　引数の未使用数が 3
	    "D4_Set_Text_08_01",
        //-----"周りの考慮モード(回)" ----　引数の未使用数が 3
	    "D4_Set_Text_09_01",
	    "D4_Set_Text_10_01",
    };
    //ラベルに設置する文字列
    public static string[] ruleSetTitle_2 = {
        //-----"プレイヤーの強さ"-----
	    "D4_Set_Text_01_01", 
        //-----"対戦の相手の手番"-----
	    "D4_Set_Text_02_02",
        //-----"ハンディキャップ"-----
	    "D4_Set_Text_03_01",
        //-----"待った時間(分)" ----　引数の未使用数が 3
	    "D4_Set_Text_04_02",
        //-----"持ち時間(秒)" ----　引数の未使用数が 3
	    "D4_Set_Text_05_02",
        //-----"秒読み(回)" ----　引数の未使用数が 3
	    "D4_Set_Text_06_02",
        //-----"持ち時間(分)" ----　引数の未使用数が 3
	    "D4_Set_Text_07_02",
        //-----"秒読み(秒)" ----　引数の未使用数が 3
	    "D4_Set_Text_08_02",
        //-----"秒読み(回)" ----　引数の未使用数が 3
                "D4_Set_Text_09_02",
	    "D4_Set_Text_10_01",
    };

//ラベルに設置するパラメータ
    public static string[] ruleSetContent_1 = {
        //-----"Dojoの強さ"-----
        "D4_Param_Text_01_01",
        "D4_Param_Text_01_02",
        "D4_Param_Text_01_03",
        "D4_Param_Text_01_04",
        "D4_Param_Text_01_05",
        "D4_Param_Text_01_06",
        "D4_Param_Text_01_07",
        "D4_Param_Text_01_08",
        "D4_Param_Text_01_09",
        "D4_Param_Text_01_10",
        "D4_Param_Text_01_11",
        "D4_Param_Text_01_12",
        "D4_Param_Text_01_13",
        "D4_Param_Text_01_14",
        "D4_Param_Text_01_15",
        "D4_Param_Text_01_16",
    };

    //-----"Playerの手番"
    public static string[] ruleSetContent_2 = {
			"D4_Param_Text_02_01",
			"D4_Param_Text_02_02",
            "D4_Param_Text_02_03",
            "D4_Param_Text_02_04",
            "D4_Param_Text_02_05",
	};
    //-----"ハンディキャップ"
    public static string[] ruleSetContent_3 = {
			"D4_Param_Text_03_01",　//"平手",
			"D4_Param_Text_03_02",　//"香車",
			"D4_Param_Text_03_03",　//"右香車",
			"D4_Param_Text_03_04",　//"角行",
			"D4_Param_Text_03_05",　//"飛車",
			"D4_Param_Text_03_06",　//"飛車香車",
			"D4_Param_Text_03_07",　//"二枚落ち",
			"D4_Param_Text_03_08",　//"四枚落ち",
	};

    //-----"自分の持ち時間(分)"
    public static string[] ruleSetContent_4 = {
			"D4_Param_Text_04_01",  //"なし" v1.0.5
			"D4_Param_Text_04_02",	//"２分",
			"D4_Param_Text_04_03",	//"３分",
			"D4_Param_Text_04_04",	//"４分",
			"D4_Param_Text_04_05",	//"５分",
			"D4_Param_Text_04_06",	//"６分",
			"D4_Param_Text_04_07",	//"７分",
			"D4_Param_Text_04_08",	//"８分",
			"D4_Param_Text_04_09",	//"９分",
			"D4_Param_Text_04_10",	//"１０分",
			"D4_Param_Text_04_11",	//"１５分",
			"D4_Param_Text_04_12",	//"２０分",
			"D4_Param_Text_04_13",	//"２５分",
			"D4_Param_Text_04_14",	//"３０分",
			"D4_Param_Text_04_15",	//"35分",
			"D4_Param_Text_04_16",	//"40分",
			"D4_Param_Text_04_17",	//"無限時間",
	};

    //-----"自分の秒読み(秒)"
    public static string[] ruleSetContent_5 = {
			"D4_Param_Text_05_01",	//"なし",
			"D4_Param_Text_05_02",	//"５秒",
			"D4_Param_Text_05_03",	//"１０秒",
			"D4_Param_Text_05_04",	//"１５秒",
			"D4_Param_Text_05_05",	//"２０秒",
			"D4_Param_Text_05_06",
			"D4_Param_Text_05_07",
	};
    //-----"自分の考慮モード(回)"
    public static string[] ruleSetContent_6 = {
			"D4_Param_Text_06_01",	//"３０秒×１回",
			"D4_Param_Text_06_02",	//"８秒×２回",
			"D4_Param_Text_06_03",	//"２０秒×２回",
			"D4_Param_Text_06_04",	//"３０秒×２回",
			"D4_Param_Text_06_05",	//"５秒×３回",
			"D4_Param_Text_06_06",	//"１０秒×３回",
			"D4_Param_Text_06_07",	//"１５秒×３回",
			"D4_Param_Text_06_08",	//"２０秒×３回",
			"D4_Param_Text_06_09",	//"３０秒×３回",
			"D4_Param_Text_06_10",	//"１００秒×６回",なし",
			"D4_Param_Text_06_11",	//"なし",
        };
    //-----"対戦の相手の短考慮強さ(回)"-----
    public static string[] ruleSetContent_7 = {
            //v1.0.3
            "D4_Param_Text_07_01",	//"持ち時間なし",
			"D4_Param_Text_07_02",	//40分
	};
    //-----"対戦の相手の自分の考慮(回)"-----
    public static string[] ruleSetContent_8 = {
			"D4_Param_Text_08_01",	//"なし",
			"D4_Param_Text_08_02",	//"あり",
	};
    public enum RULE_SET_PARAMS
    {
        RULE_SETTING_LEVEL,
        RULE_SETTING_PLAYER,
        RULE_SETTING_HANDI,
        RULE_SETTING_1P_HAVETIME,   //変更前RULE_SETTING_2P_HAVETIME
        RULE_SETTING_1P_BOYOMI,  //変更前RULE_SETTING_2P_BOYOMI
        RULE_SETTING_1P_TIMECOUNT,  //変更前RULE_SETTING_2P_TIMECOUNT
        RULE_SETTING_2P_HAVETIME,    //変更前RULE_SETTING_1P_HAVETIME
        RULE_SETTING_2P_BOYOMI,      //変更前RULE_SETTING_1P_BOYOMI
        RULE_SETTING_2P_TIMECOUNT,   //変更前RULE_SETTING_1P_TIMECOUNT
        RULE_SETTING_COUNT
    }
}
