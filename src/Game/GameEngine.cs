/*
 * Keeps the game's shared state as static members of the partial GameEngine class, so every part
 * of the class reads and writes the same board arrays, hands, move buffers, flags and text tables
 * without passing them around. A piece is a small integer: a kind from 1 to 16, plus 128 when it
 * belongs to gote, and the down and up sides are told apart by an offset of KOMA_KIND+1 (17).
 * Boards are 81-element arrays in row-major order, and hands are per-kind count arrays. Static
 * initializers in this declaration run in textual order, so a field built from another static only
 * sees that field's value if it is declared above it. Fields with no initializer start as 0, false
 * or null until something assigns them. The ThreadStart fields bind the computer-opponent entry
 * points once, and m_lockThink is a fixed object for lock statements.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Threading;

namespace Game
{
public partial class GameEngine
{
public static string STR_GAMETITLE = "CheckMate";

/// <summary>
/// Kept as text, and nothing here converts it; g_sizeMCData below starts at 0 independently of this
/// string.
/// </summary>
public static string STR_SIZE_MCDATA = "123207";

public static int g_sizeMCData = 0;

/// <summary>
/// The embedded \n splits the message over two lines, as in most of the confirmation texts below.
/// </summary>
public static string IDS_MSG_DELETE_DATA = "選択したデータを\n削除してよろしいですか？";

/// <summary>
/// Has no initializer, so it reads 0 until assigned; the fixed-size boards in this class use a
/// literal 81 rather than this value.
/// </summary>
public static int BOARDSIZE;

/// <summary>
/// SNTE and GOTE are 0 and 1, so they can index two-element per-side arrays; WHO is 2, one past
/// both.
/// </summary>
public const int SNTE = 0;			// Sente turn
public const int GOTE = 1;			// Gote turn
public const int WHO = 2;			// Who should play

// Masks
public const int MASK_GOTE = 128;			// Mask is gote

/// <summary>
/// Kinds run from 0 (EMPTY) to 16 (GY) and all fit in the low seven bits, so adding MASK_GOTE (128)
/// marks a gote piece without colliding with any kind: FU+MASK_GOTE = 129, and 129 &amp; 127 gives
/// back 1.
/// </summary>
public const int EMPTY = 0;			//空 Empty position
public const int FU = 1;			//歩 Pawn
public const int KY = 2;			//香 Lance
public const int KE = 3;			//桂 Knight
public const int GI = 4;			//銀 Silver
public const int KI = 5;			//金 Gold
public const int KA = 6;			//角 Bishop
public const int HI = 7;			//飛 Rook
/// <summary>
/// OU (8) and GY (16) are separate codes that are both kings, so a test for a king has to accept
/// either one.
/// </summary>
public const int OU = 8;			//王 King
/// <summary>
/// Each promoted kind is its base kind plus 8: FU 1 becomes TO 9, KA 6 becomes UM 14, and HI 7
/// becomes RY 15.
/// </summary>
public const int TO = 9;			//と Promoted Pawn
public const int NY = 10;			//杏 Promoted Lance
public const int NK = 11;			//圭 Promoted Knight
public const int NG = 12;			//全 Promoted Silver
/// <summary>
/// Sits at 13 = KI + 8, the slot a promoted gold would take in the plus-8 pattern.
/// </summary>
public const int NO = 13;			//無 Nothing
public const int UM = 14;			//馬 Promoted Bishop Horse
public const int RY = 15;			//竜 Promoted Rook Dragon
public const int GY = 16;			//玉 King

/// <summary>
/// KOMA_KIND+1 = 17 is the stride between the down and up code ranges below: a code for side s is
/// 17*s + kind.
/// </summary>
public const int KOMA_KIND = 16; // Kind of koma

// Intervals
public static int vFU = (KOMA_KIND+1)*0+FU; //歩 Pawn 「ph_Pawn」
/// <summary>
/// Multiplying by 0 leaves each v value equal to its base code, e.g. vKY = 17*0 + 2 = 2. These are
/// static fields rather than constants, so they can be reassigned at run time while the base codes
/// cannot.
/// </summary>
public static int vKY = (KOMA_KIND+1)*0+KY; //香 Lance 「ph_Lance」
public static int vKE = (KOMA_KIND+1)*0+KE; //桂 Knight 「ph_Knight」
public static int vGI = (KOMA_KIND+1)*0+GI; //銀 Silver 「ph_Silver」
public static int vKI = (KOMA_KIND+1)*0+KI; //金 Gold 「ph_Gold」
public static int vKA = (KOMA_KIND+1)*0+KA; //角 Bishop 「ph_Bishop」
public static int vHI = (KOMA_KIND+1)*0+HI; //飛 Rook 「ph_Rook」
public static int vOU = (KOMA_KIND+1)*0+OU; //王 King 「ph_King」
public static int vTO = (KOMA_KIND+1)*0+TO; //と Promoted Pawn 「ph_ProPawn」
public static int vNY = (KOMA_KIND+1)*0+NY; //杏 Promoted Lance 「ph_ProLance」
public static int vNK = (KOMA_KIND+1)*0+NK; //圭 Promoted Knight 「ph_ProKnight」
public static int vNG = (KOMA_KIND+1)*0+NG; //全 Promoted Silver 「ph_ProSilver」
public static int vNO = (KOMA_KIND+1)*0+NO; //無 Nothing 「ph_Nothing」
public static int vUM = (KOMA_KIND+1)*0+UM; //馬 Promoted Bishop Horse 「ph_Horse」
public static int vRY = (KOMA_KIND+1)*0+RY; //竜 Promoted Rook Dragon 「ph_Dragon」
public static int vGY = (KOMA_KIND+1)*0+GY; //玉 King

// Size of pieces (in pixels)
public static int CELL_W = 42;
/// <summary>
/// Equal to CELL_W, so cells are 42 by 42 pixel squares; changing only one of the two makes them
/// rectangular.
/// </summary>
public static int CELL_H = 42;

// Direction
public const int DN_KOMA = 0;				// Side players pieces go down from the board (towards you)
/// <summary>
/// DN_KOMA (0) and UP_KOMA (1) are the side multipliers for the 17-wide code ranges computed below.
/// </summary>
public const int UP_KOMA = 1;				// Side the computer's pieces go up to the top of the board

/// <summary>
/// Worked values: DN_GY = 17*0 + 16 = 16 and DN_OU = 8, the same as GY and OU, so the down side
/// uses the plain kind codes.
/// </summary>
public static int DN_GY = (KOMA_KIND+1)*DN_KOMA+GY;			// 玉 King of the downside
public static int DN_OU = (KOMA_KIND+1)*DN_KOMA+OU;			// 王 King of the downside

/// <summary>
/// UP_GY = 17*1 + 16 = 33 and UP_OU = 17 + 8 = 25, so subtracting 17 from any up-side code gives
/// back the kind. These are built only from constants, so their place in the declaration order does
/// not matter.
/// </summary>
public static int UP_GY = (KOMA_KIND+1)*UP_KOMA+GY;			// 玉 King of the upside
public static int UP_OU = (KOMA_KIND+1)*UP_KOMA+OU;			// 王 King of the upside

/// <summary>
/// Two rows of 33 entries laid out in pairs after a leading 0, with the pair for kind k at columns
/// 2k-1 and 2k: KA (6) sits at 11 and 12, GY (16) at 31 and 32, and the pair at 25 and 26 for NO
/// (13) is 0, 0. C# requires a multidimensional initializer to be rectangular, so a column added to
/// one row must also be added to the other.
/// </summary>
public static int [,] g_Koma2ImgIndex = new int[,] {
{0,FU,vFU,KY,vKY,KE,vKE,GI,vGI,KI,vKI,KA,vKA,HI,vHI,OU,vOU,TO,vTO,NY,vNY,NK,vNK,NG,vNG,0,0,UM,vUM,RY,vRY,GY,vGY,},
{0,FU,FU,KY,KY,KE,KE,GI,GI,KI,KI,KA,KA,HI,HI,OU,OU,TO,TO,NY,NY,NK,NK,NG,NG,0,0,UM,UM,RY,RY,GY,GY,}
};

public static string STR_T2G_LOADWND = "//Win32.DLL module resource";

/// <summary>
/// Two relative paths, one for each direction of conversion.
/// </summary>
public static string STR_BIN_JIS2UCS = "Data/Component_bin/jis2ucs.bin";
public static string STR_BIN_UCS2JIS = "Data/Component_bin/ucs2jis.bin";

public static string STR_PRX_LIBFONT = "data/LIBFON.PRX";

/// <summary>
/// Font names end in their size, running from 40 down to 18.
/// </summary>
public static string STR_FNT_40 = "UI_Game_Font_40";
public static string STR_FNT_36 = "UI_Game_Font_36";
public static string STR_FNT_30 = "UI_Game_Font_30";
public static string STR_FNT_28 = "UI_Game_Font_28";
public static string STR_FNT_23 = "UI_Game_Font_23";
public static string STR_FNT_22 = "UI_Game_Font_22";
public static string STR_FNT_21 = "UI_Game_Font_21";
public static string STR_FNT_18 = "UI_Game_Font_18";

public static string IDS_MSG_APPLICATION_QUIT = "プログラムを終了してよろしいですか？";

public static string IDS_MSG_RETURN_TITLEWND = "タイトル画面に戻ってよろしいですか？";

public static string IDS_MSG_INIT_OPTION = "対局設定を初期化してよろしいですか？";

/// <summary>
/// Fixed text for the 2-move case; STR_TUMI_IS_SURE below is the general form, with the count left
/// open.
/// </summary>
public static string STR_TUMI_IS_INIT = "2手詰の問題です。\nびっくり２手詰から始まります。";

/// <summary>
/// %d is a printf-style placeholder, not a string.Format {0} slot, so the caller has to substitute
/// the count itself; this text has two of them.
/// </summary>
public static string STR_TUMI_IS_SURE = "%d手詰の問題です。\nびっくり%d手詰から始まります。";
/// <summary>
/// Also has two %d slots: the first for the count just finished, and the second for the count
/// offered next.
/// </summary>
public static string STR_TUMI_FINISHED = "%d手詰が終了しました。\n%d手詰に挑戦しますか?";

public static string IDS_MSG_FIRST_STEP = "最初の一手です。";
public static string IDS_MSG_NEXT_STEP = "次の一手です。";
public static string IDS_MSG_END_STEP = "最後の一手です。";
public static string IDS_MSG_UNDER_STEP = "次の一手がありません。";
public static string IDS_MSG_RETRY_STEP = "もう一度やり直してください。";
public static string IDS_MSG_SELECT_CHAP = "そのチャレンジを選択して下さい。";
public static string IDS_MSG_SELECT_STEP = "そのステップを選択して下さい。";

public static string IDS_NOTIFY_TUMI_START = "チャレンジ開始";
public static string IDS_MSG_EXIT_DOUJOU = "道場対局を終了してよろしいですか？";

public static string IDS_FURI_NOTIFY_SENTE = "あなたの手番です。\nお好きな駒をタッチしてください。";

public static string IDS_OVERWRITE_PAUSE_DATA = "現在の中断済みデータは上書きされます。\nよろしいですか？";

public static string IDS_ROTATE_SURE = "盤面を回しますか？";

public static string IDS_NET_GAME_START = "ネット対局が開始されました。";

public static string IDS_CONFIRM_TORYO_GAME = "投了します。\nよろしいですか？";

public static string IDS_CONFIRM_EDIT_GAME = "棋譜編集モードに入ります。\nよろしいですか？";

public static string IDS_CONFIRM_PAUSE_GAME = "対局を中断します。\nよろしいですか？";

public static string IDS_CONFIRM_END_GAME = "終局動作を行います。\nよろしいですか？\n（実際に対局を中断する場合は「タイトルバック」で終了して下さい）";

public static string IDS_CONFIRM_RETRY_GAME = "対局開始からやり直しを行います。\nよろしいですか？";

public static string IDS_CONFIRM_RESTART_GAME = "定跡の検討から対局を開始します。\nよろしいですか？";

public static string IDS_BOARD_EDIT_SELECT_TEBAN = "棋譜編集モードです。検討開始手番を選んでください。";

public static string IDS_ASKCONT = "引き続き検討しますか？";
/// <summary>
/// Takes a %s for text, unlike the %d slots elsewhere.
/// </summary>
public static string IDS_SURENARU = "%sは成りますか？";

public static string IDS_KIFU_START = "棋譜を自動入力します。\n初手から始めます。";

public static string IDS_KIFU_NORMAL = "";
public static string IDS_KIFU_SENTE_VERY_GOOD = "先手の大勝ちです。";
public static string IDS_KIFU_SENTE_GOOD = "先手の勝ちです。";
public static string IDS_KIFU_GOTE_VERY_GOOD = "後手の大勝ちです。";
public static string IDS_KIFU_GOTE_GOOD = "後手の勝ちです。";
public static string IDS_KIFU_SITATE_VERY_GOOD = "下手の大勝ちです。";
public static string IDS_KIFU_SITATE_GOOD = "下手の勝ちです。";
public static string IDS_KIFU_UWATE_VERY_GOOD = "上手の大勝ちです。";
public static string IDS_KIFU_UWATE_GOOD = "上手の勝ちです。";

public static string IDS_GOTEKOMA = "持ち駒";
public static string IDS_SENTEKOMA = "持ち駒";
public static string IDS_DRAWGOTEKOMA = "先手";
public static string IDS_DRAWSENTEKOMA = "後手";
public static char goteChar = '△';
public static char senteChar = '▲';

/// <summary>
/// Short result labels. The RESULT_STRING_* indices further down are plain int constants that do
/// not refer to these fields by name.
/// </summary>
public static string IDS_TORYO = "投了";
public static string IDS_TUMI = "詰み";
public static string IDS_TIMEOUT_MAKE = "時間切れ";
public static string IDS_BANCHIK_MAKE = "反則負け";
public static string IDS_SENICHITE = "千日手";
public static string IDS_JISHOGI = "持将棋";
public static string IDS_KIFUOVER_DRAW = "名人戦";
public static string IDS_FUZUMI = "不詰";
public static string IDS_ERROR = "エラー";
public static string IDS_KACHI = "入玉勝ち";
public static string IDS_HIKIWAKE = "引き分け";
public static string IDS_MAKE = "負け";
public static string IDS_NETGAMETHROW = "ネットワークエラーの為、中断しました。";
public static string IDS_SENNITITE_END = "千日手の局です。";
public static string IDS_UTSUHU_TSUME = "詰んでおります。";
public static string IDS_JISHOGI_END = "持将棋の局です。";
public static string IDS_SENTE_KATI = "先手";
public static string IDS_GOTE_KATI = "後手";
public static string IDS_MESSAGE_OTE = "王手です。";
public static string IDS_NET_MAKE = "回線切断で負けとなります。";
public static string IDS_OTE_SENNITITE = "王手千日手です。";
public static string IDS_MSG_HUTSUMI = "先手の投了です。";
public static string IDS_MSG_TSUMI = "後手の投了です。";
public static string IDS_MSG_TSUMIDESU = "先手の勝ちです。";
public static string IDS_SITATE_KATI = "下手";
public static string IDS_UWATE_KATI = "上手";
public static string IDS_MSG_TIMEOUT_MAKE = "先手の時間切れです。";
public static string IDS_MSG_BANCHIK_MAKE = "先手は2歩、3歩、4歩の為負けです。";

public static string IDS_PLAYER_1 = "：";
public static string IDS_PLAYER_2 = "：";
public static string IDS_PLAYER_ANATA = "あなた";
public static string IDS_PLAYER_NET = "ネット対局";
public static string IDS_STATUS_GAMEEND = "先手の負けです。";
public static string IDS_TURN_SITATE = "先手の";
public static string IDS_TURN_UWATE = "後手の";
public static string IDS_PF_XSITE = "（先手とした）";
public static string IDS_PF_XX_KATI = "の勝ちです。";
public static string IDS_ANATA_KATI = "あなたの勝ちです。";
public static string IDS_ANATA_MAKE = "あなたの負けです。";
public static string IDS_MSG_KIFUOVER_DRAW = "引き分けの盤面です。";

/// <summary>
/// These labels match the names of SS_OTE (-1), SS_NIHU (-3), SS_NO_OU (-8), SS_CANTMOVE (-2) and
/// SS_BOARDERROR (-7), but nothing in code links a code to its text, so the pairing has to be made
/// explicitly.
/// </summary>
public static string IDS_OTE = "王手です";
public static string IDS_NIHU = "歩二つです";
public static string IDS_NOOU = "王なしです";
public static string IDS_CANTMOVE = "動かせません";
public static string IDS_BOARDERROR = "盤面が無効です";

public static string IDS_FURI_MESSAGE_SENTE = "歩を４枚並べて\nとびきり!振り駒を始めます";
public static string IDS_FURI_MESSAGE_GOTE = "後手が振ります。";

public const string SZ_EMPTY = "";

/// <summary>
/// From here on the texts are const, so their values are compiled into every place that uses them,
/// unlike the static string fields above, which can be reassigned.
/// </summary>
public const string IDS_SELECT_KIFU_PROC = "対局を再開します。対局設定を変更しますか？";
public const string IDS_ASKSAVE = "棋譜を保存しますか？";
public const string IDS_INPUTEND = "棋譜入力を完了します。\nよろしいですか？";
public const string IDS_PAUSEGAME = "対局を中断します。\nよろしいですか？";
public const string IDS_ASKCONT01 = "今の状態より先の手を破棄して、棋譜入力を再開します。\nよろしいですか？";
public const string IDS_LOAD_ERROKIFU_TITLE = "%d 番目数読み取りでエラーが発生しました。";
public const string IDS_JOYCON_SET_ERROR = "Joy-Con(ジョイコン)を2本用意してください。\n横持ちでご利用の場合は、Joy-Conを各1本ずつ無線でつないでください。";
public const string IDS_PAIR_PASS = "パスですね\nわかりました";

public const string SZ_PLAYER = "プレイヤー";
public const string SZ_PLAYER1 = "プレイヤー１";
public const string SZ_PLAYER2 = "プレイヤー２";

/// <summary>
/// The two messages for a plain win or loss each take two %d values, the change and the new total.
/// The two for a rank change also take a %s. The limit message takes only the change.
/// </summary>
private const string IDS_RATING_WIN0
= "%dポイント上がり、\n%dポイントになりました。";
private const string IDS_RATING_WIN1
= "%dポイント上がり、\n%dポイントになりました。\n%sに昇格しました。";
private const string IDS_RATING_WIN_LIMIT
= "%dポイント上がり、\n1799ポイントになりました。\nポイント上限値です。";
private const string IDS_RATING_LOSE0
= "%dポイント下がり、\n%dポイントになりました。";
private const string IDS_RATING_LOSE1
= "%dポイント下がり、\n%dポイントになりました。\n%sに降格しました。";
private const string IDS_RATING_DRAW
= "引き分けの為、ポイントは変わりません。";

/// <summary>
/// A negative sentinel, well away from the small negative SS_* result codes between -8 and -1.
/// </summary>
private const int SS_KIFU_OVER_DRAW = (-100);

public const int MAX_CPU_LEVEL = 16;
/// <summary>
/// Matches MAX_KIFU_COUNT and the 400-entry g_moveKifu, so a move index stays between 0 and 399;
/// raising one of these without the others lets an index run past that array.
/// </summary>
public const int MAX_KIFU_NUM = 400;
public static int g_bKifuReplayOtherSetting;
private const int THRESHOLD_LONG_THINK_TIME = 40;
public static int g_nKifuCurNumber;
private const string IDS_JONGJOKMOVE = "定跡手";
private const string IDS_TUMIRO = "必至";
private const string IDS_PATTERN = "ﾊﾟﾀｰﾝ手";
private const string IDS_TUMI_WARN = "!!";
private const int IDA_END_OUTEANIM = 20;

/// <summary>
/// Indexed as [set, line, variant]: 4 sets of 17 lines with 2 variants each, so valid indices are 0
/// to 3, 0 to 16 and 0 to 1. C# requires a multidimensional initializer to be rectangular, so
/// adding a line to one set means adding one to all four, or the code does not compile.
/// </summary>
public static string[,,] g_sz_dojo_talk = new string[,,]{

{
	{"初めまして。提供対局の(名前)三一です。よろしくお願い致します。",
	"勝った方が合格です。では始めましょう。よろしくお願いします。"},
	{"よろしく",
	"よろしく"},
	{"相引き飛車かぁ　序盤から戦いがはじまるよ",
	"相角かぁ　序盤から戦いがはじまるよ"},
	{"今日はなかなか良い筋だったよ",
	"今日はなかなか良い筋だったよ",},
	{"うん",
	"うん",},
	{"おっ ほぅ へぇ",
	"おっ ほぅ へぇ",},
	{"ふぅーん",
	"ふぅーん",},
	{"そこ指すかぁ",
	"そこ指すかぁ",},
	{"ふむ",
	"ふむ",},
	{"うーん",
	"うーん",},
	{"なるほど",
	"なるほど",},
	{"相引き飛車は序盤から戦いが始まるよ",
	"相角は序盤から戦いが始まるよ",},
	{"うむ",
	"うむ",},
	{"そんな　まさか",
	"そんな　まさか",},
	{"なんで ここで 桂馬を打つんですか？",
	"なんで ここで 桂馬を打つんですか？",},
	{"おお いいぞ どんどん行け",
	"おお いいぞ どんどん行け",},
	{"相引き飛車は序盤から戦いが始まるよ",
	"相角は序盤から戦いが始まるよ",}

},

{
	{"　　待って　じゃあー対局の前に最低限ルールだけ教えるわ　よく聞いて",
	"　　待って　じゃあー対局の前に最低限ルールだけ教えるわ　よく聞いて"
	,},
	{"　　第一に香車は皆に下がれる…　ルールは以上　じゃあーやるわよ",
	"　第一番　ルールだけ教えたな　よし　対局もするかな"},
	{"相引き飛車かぁ　序盤から戦いがはじまるよ",
	"相角かぁ　序盤から戦いがはじまるよ"},
	{"今日はなかなか良い筋だったよ",
	"今日はなかなか良い筋だったよ",},
	{"うん",
	"うん",},
	{"おっ ほぅ へぇ",
	"おっ ほぅ へぇ",},
	{"ふぅーん",
	"ふぅーん",},
	{"そこ指すかぁ",
	"そこ指すかぁ",},
	{"ふむ",
	"ふむ",},
	{"うーん",
	"うーん",},
	{"なるほど",
	"なるほど",},
	{"相引き飛車は序盤から戦いが始まるよ",
	"相角は序盤から戦いが始まるよ",},
	{"うむ",
	"うむ",},
	{"そんな　まさか",
	"そんな　まさか",},
	{"なんで ここで 桂馬を打つんですか？",
	"なんで ここで 桂馬を打つんですか？",},
	{"おお いいぞ どんどん行け",
	"おお いいぞ どんどん行け",},
	{"相引き飛車は序盤から戦いが始まるよ",
	"相角は序盤から戦いが始まるよ",}

},

{
	{"　　やあ　純一君か　少しは成長したかな　ルールはどうだったかな",
	"　　やあ　純一君か　少しは成長したかな　ルールはどうかのう　ええかな"
	,},
	 {"　　銀と金を取れは禁じ手だが　逆に敵の銀と金と桂馬は勝手に取れる",
	"　　王まで禁じ手がたくさんだが　動きも将棋に近われるように知らいよかのう"},
	{"相引き飛車かぁ　序盤から戦いがはじまるよ",
	"相角かぁ　序盤から戦いがはじまるよ"},
	{"今日はなかなか良い筋だったよ",
	"今日はなかなか良い筋だったよ",},
	{"うん",
	"うん",},
	{"おっ ほぅ へぇ",
	"おっ ほぅ へぇ",},
	{"ふぅーん",
	"ふぅーん",},
	{"そこ指すかぁ",
	"そこ指すかぁ",},
	{"ふむ",
	"ふむ",},
	{"うーん",
	"うーん",},
	{"なるほど",
	"なるほど",},
	{"相引き飛車は序盤から戦いが始まるよ",
	"相角は序盤から戦いが始まるよ",},
	{"うむ",
	"うむ",},
	{"そんな　まさか",
	"そんな　まさか",},
	{"なんで ここで 桂馬を打つんですか？",
	"なんで ここで 桂馬を打つんですか？",},
	{"おお いいぞ どんどん行け",
	"おお いいぞ どんどん行け",},
	{"相引き飛車は序盤から戦いが始まるよ",
	"相角は序盤から戦いが始まるよ",}

},

{
	{"　　やったわね　悪いけどこっちには歩と王将しかないのよ～　小学生くんww",
	"　　おーん　ええ碁将棋きゃな　うちが生涯教えます"	
	,},
	{"　　この前は負けたなー　今度は勝つから　次はもっと強いから覚悟しろよ",
	"　　残念な気持ちじゃも　あきらめて凱旋したのじゃも"},
	{"相引き飛車かぁ　序盤から戦いがはじまるよ",
	"相角かぁ　序盤から戦いがはじまるよ"},
	{"今日はなかなか良い筋だったよ",
	"今日はなかなか良い筋だったよ",},
	{"うん",
	"うん",},
	{"おっ ほぅ へぇ",
	"おっ ほぅ へぇ",},
	{"私は明日から　パリはオペラ座の地下にある廊下を歩いてるの",
	"私は明日から　パリはオペラ座の地下にある廊下を歩いてるの",},
	{"そう　分かったわ　太郎君に伝えとくわね",
	"そう　分かったわ　太郎君に伝えとくわね",},
	{"今でもこの本は　持ってるよ",
	"今でもこの本は　持ってるよ",},
	{"本当　ったく嫌になるわよ",
	"本当　ったく嫌になるわよ",},
	{"ああ　ほんと　だめだよね",
	"ああ　ほんと　だめだよね",},
	{"こういうやつがね　一番いるのよ",
	"こういうやつがね　一番いるのよ",},
	{"x'mas gift ありがとう",
	"x'mas gift ありがとう",},
	{"そんな　まさか",
	"そんな　まさか",},
	{"なんで ここで 桂馬を打つんですか？",
	"なんで ここで 桂馬を打つんですか？",},
	{"おお いいぞ どんどん行け",
	"おお いいぞ どんどん行け",},
	{"相引き飛車は序盤から戦いが始まるよ",
	"相角は序盤から戦いが始まるよ",}
}

};

/// <summary>
/// Same layout with shape [4, 3, 2]: four sets of three lines with two variants each. Any index
/// outside 0 to 3, 0 to 2 or 0 to 1 throws IndexOutOfRangeException.
/// </summary>
public static string[,,] g_sz_pair_talk = new string[,,]{

{
	{"初めまして。提供対局の(名前)三一です。よろしくお願い致します。",
	"初めまして。ペアシステム対局の(名前)三一です。よろしくお願い致します。"},
	{"　　第一に香車は皆に下がれる…　ルールは以上　じゃあーやるわよ",
	"　　王まで禁じ手がたくさんだが　動きも将棋に近われるように知らいよかのう"},
	{"…………持将棋の局です。",
	"…………持将棋の局です。"}

},

{
	{"　　待って　じゃあー対局の前に最低限ルールだけ教えるわ　よく聞いて",
	"　　待って　じゃあー対局の前に最低限ルールだけ教えるわ　よく聞いて"
	,},
	{"　　第二は　局面ごとに自分の優位を確認する事　どう不利なら降さた方がいい",
	"　　やあ　純一君か　少しは成長したかな　ルールはどうだったかな"},
	{"…………千日手の局です。",
	"…………千日手の局です。"}

},

{
	{"　　やあ　純一君か　少しは成長したかな　ルールはどうだったかな",
	"　　やあ　純一君か　少しは成長したかな　ルールはどうかのう　ええかな"
	,},
	{"　　第三は　あとは経験とセンスに掛る　第一棋戦　せいぜいー気ばりや",
	"　　負けたなー　じゃ　頑張りや"},
	{"…………名人戦になります。",
	"…………名人戦になります。"}


},

{
	{"　　やったわね　悪いけどこっちには歩と王将しかないのよ～　小学生くんww",
	"　　おーん　ええ碁将棋きゃな　うちが生涯教えます"	
	,},
	{"　　第四は　君は算数と国語は得意だが理科と社会は駄目だな",
	"　　師匠ありがとうございました。また勝つぞ！"},
	{"…………引き分け局です。",
	"…………引き分け局です。"}

}

};

/// <summary>
/// Sound IDs are plain indices with gaps (1 to 8, 18 to 21, 22 to 27), so each one must be used by
/// name and cannot be worked out from a neighbour.
/// </summary>
public static int WSD_BGM_TITLE= 0 ;
public static int WSD_BGM_SETTING= 1 ;
public static int WSD_BGM_GAME_ROOM= 8 ;		// 将棋 : 000_Bgm_Game_Upper_Vil
public static int WSD_BGM_GAME_DOJO= 15 ;		// 将棋 : 020_Bgm_Game_Fr_Vil
public static int WSD_BGM_GAME_DOJO_KAGAWA= 16 ;	// 将棋 : 021_Bgm_Game_Down_Vil
public static int WSD_BGM_GAME_PAIR_01= 17 ;		// ペア1 : 022_Bgm_Game_E-02_Vil
public static int WSD_BGM_GAME_PAIR_02= 18 ;		// ペア2 : 023_Bgm_Game_E-04_Vil
public static int WSD_BGM_TSUME= 21 ;
public static int WSD_BGM_REPLAY= 22 ;		// 棋譜並べ : 024_Bgm_Game_N-01_Vil
public static int WSD_START= 27 ;				// チャレンジスタート : 026_SE_Step_Start

/// <summary>
/// WIN, LOSE and DRAW are consecutive (29, 30, 31), and the sound-effect IDs that follow run
/// without gaps from 32 to 42.
/// </summary>
public static int WSD_WIN= 29 ;
public static int WSD_LOSE= 30 ;
public static int WSD_DRAW= 31 ;
public static int WSD_SE_CHESCLOCK_COUNTDOWN= 32 ;
public static int WSD_SE_CHESCLOCK_TIMEUP= 33 ;
public static int WSD_SE_SYOGI_CANCEL= 34 ;
public static int WSD_SE_SYOGI_CURSOR= 35 ;
public static int WSD_SE_SYOGI_GAMECURSOR= 36 ;
public static int WSD_SE_SYOGI_MENUOPEN= 37 ;
public static int WSD_SE_SYOGI_NO= 38 ;
public static int WSD_SE_SYOGI_SET= 39 ;
public static int WSD_SE_OK= 40 ;
public static int WSD_SE_NG= 41 ;
public static int WSD_SE_OUTE= 42 ;
/// <summary>
/// Stands apart at 50, outside the 0 to 42 run of WSD IDs.
/// </summary>
public static int SEQ_SE_SYOGI_KOMA_01= 50 ;

// 設定情報リソースのテーブル内のセグメント番号
public static int WSDSET_BGM= 0 ;										// ＢＧＭ
/// <summary>
/// WSDSET_SE and WSDSET_Yomiage both hold 1, so they name the same segment and cannot be told apart
/// by value.
/// </summary>
public static int WSDSET_SE= 1 ;										// ＳＥ
public static int WSDSET_Yomiage= 1 ;									// 読み上げ
public static int SEQSET_SE= 2 ;

public static int BANK_SE= 2 ;

// サウンド制御テーブルの音源ＩＤ
public static int PLAYER_BGM= 0 ;										// ＢＧＭ
/// <summary>
/// PLAYER_SE and PLAYER_YOMIAGE are both 1, so they select the same player slot.
/// </summary>
public static int PLAYER_SE= 1 ;										// ＳＥ
/// <summary>
/// Has no initializer, so it reads 0, the same as PLAYER_BGM, until assigned.
/// </summary>
public static int PLAYER_KOMA;
public static int PLAYER_YOMIAGE= 1 ;									// 読み上げ
public static int PLAYER_SE2= 2 ;

// 基本データリソースの一連番号
public static int WARC_BGM= 0 ;											// ＢＧＭ
/// <summary>
/// Sequential from 0 to 2, unlike the segment and player IDs above, where two names share the value
/// 1.
/// </summary>
public static int WARC_SE= 1 ;											// ＳＥ
public static int WARC_YOMIAGE= 2 ;									// 読み上げ

public static MOVE move = new MOVE();

public static BOARD_OPTION m_boardOption = new BOARD_OPTION();

/// <summary>
/// m_bMovingKoma is a real bool, while most flags here are ints that take TRUE or FALSE. Test bool
/// fields with true and false, and int flags with the 1 and 0 constants.
/// </summary>
public static int m_nKomaPlaceFrames = 0; 	// # of movements needed to show piece placement

public static bool m_bMovingKoma = false; 	// Moving piece flag
public static int tm_nCurAnimKoma=0;

//rect・・・・・基本・・・左上を原点にし，右下方向が正
//vector2・・・基本・・・左下(-1,-1)を原点にし，右上方向が正
public static Vector2 m_ptKomaAnimStart;
public static Vector2 m_ptEatAnimStart;

/// <summary>
/// An int flag with protected access, so code in derived types can read it as well.
/// </summary>
protected static int m_bFromDaiToBoard;
public static KomaBoard m_ptSource = new KomaBoard();

public static KomaBoard m_ptDest = new KomaBoard();		// Destination of movement
public static ushort m_wStartBoard;
public static ushort m_wEndBoard;

public static KomaBoard m_LastClicked = new KomaBoard();		// last clicked square
/// <summary>
/// Three cursor slots, indices 0 to 2, built by KomaBoard.CreateArray.
/// </summary>
public static KomaBoard[] m_ptCursor = KomaBoard.CreateArray(3);

public static KomaBoard m_ptCurSelPos = new KomaBoard();
public static KomaBoard m_ptBackBoardPos = new KomaBoard();			// The x and y coordinates of the board

public static KomaBoard m_ptMousePos = new KomaBoard();			// Where the mouse is
protected static KomaBoard m_ptMouseDown = new KomaBoard();	// The position on the board where the left mouse button was clicked
protected static KomaBoard m_ptMouseUp = new KomaBoard();		// The position on the board where the left mouse button was released
public static KomaBoard m_ptSelBoxPos = new KomaBoard();			// The piece position when a player selects a piece by clicking

public static Vector2 m_ptBackBoardPos_;
/// <summary>
/// Three slots, matching m_ptCursor. Vector2 is a struct, so every entry is (0, 0) until set.
/// </summary>
public static Vector2[] m_ptDaiPos= new Vector2[3];
public static Vector2 m_ptSelBoxPos_;

/// <summary>
/// Flags declared as int take TRUE (1) or FALSE (0). A test such as m_bPick != FALSE also accepts
/// any other non-zero value, while m_bPick == TRUE does not.
/// </summary>
public static int m_bPick;				// Is a piece selected
public static byte m_byKomaPick; 			// 選択された駒の値(適宜)
public static int m_bInBoardRect;			// Flag that the cursor is in the shogi board
public static int m_bFirstClick;			// Flag that indicates the first area checked (following pieces appear in specific pieces)

/// <summary>
/// One entry per square a picked piece can reach; a rook, a bishop or a piece in hand reaches many.
/// </summary>
public static byte[] m_byRoadPos=new byte[81];// Table of the path which is  passed within the shogi board
public static int m_nRoadCnt;				// Count for the path which is  passed within the shogi board

public static MOVE m_moveKomaAnim = new MOVE();	// Value of the movement for a koma animation

/// <summary>
/// The kiki counts of the 256 squares, cleared on every redraw.
/// </summary>
private static int[] DrawAllBoard_nKikiBoard = new int[256];
private static MOVE DrawLastMove_Mark_move;

// ゲームモード (注意！この値もsave時の値で登録する必要があるので、順番、削除、挿入は注意).
private static int	nPlayMode;						// 通常対局

/// <summary>
/// Has no initializer, so it is null until a GameObject is assigned.
/// </summary>
private static GameObject boardRoot;

// 持ち駒駒数
public static int[]	mUpDai=new int[17];
/// <summary>
/// Both hand arrays hold 17 counts, indices 0 to 16, one more slot than the largest kind code. The
/// hand arrays further down are only 15 long, so copying between the two sizes must use the shorter
/// length.
/// </summary>
public static int[] mDownDai=new int[17];

public static bool blockTouch = false;

// タッチによる操作の場合
private static bool isMouseUp = false;

public static bool g_bRightGifu = false;
public static int g_nErrorRet = 1;
public static int g_nLastPos=0;

public static string m_szkifuDataTitle="";
public static string m_szkifuContentInfo1="";
public static string m_szkifuContentInfo2="";

private static GAME_STOP_DATA m_stopData=new GAME_STOP_DATA();

private static KIFU_DATA m_pKifuData=new KIFU_DATA();

public static AUTO_SAVE_DATA m_sysData = new AUTO_SAVE_DATA();		// Systemの途中セーブ管理テーブル
private static int m_nAutoSaveSlotID = 0;

private static int m_bRightKifu;	// 棋譜ファイルは正しいか
private static int m_bRomKifu;		// Rom棋譜

/// <summary>
/// The hint cap is 100000. MAX_SAVE_KIFU_SIZE (410) is 10 more than MAX_KIFU_COUNT (400).
/// </summary>
private const int MAX_HINT_COUNT_MAX = 100000;
private const int MAX_KIFU_COUNT = 400;
private const int MAX_SAVE_KIFU_SIZE = 410;
private const int MAX_USERNAME_LENGTH = 22;

/// <summary>
/// C# has no implicit int-to-bool conversion, so the int flags in this class are tested by
/// comparing them with these two constants, e.g. m_bPick == TRUE.
/// </summary>
public const int FALSE = 0;
public const int TRUE = 1;

private const int _MAX_PATH = 20;

public static string g_szSenteJongjok1 = "E#0#5#同#5#2#金#0#5#1#3#3#先#p#||2/6/3/4/6/2/7/5/5/4/4/5/5/4/4/5/0/4/0/1/1/1/1/1/1/1/7|E#0#5#同#5#2#金#0#5#1#3#3#先#p#||2/6/3/4/6/2/7/5/5/4/9/5/0/4/4/5/9/5/0/4/0/1/1/1/1/1/1/7|";

public static string g_szSenteJongjok2 = "E#0#5#同#5#2#金#0#5#1#3#3#先#p#||1/2/3/g/2/6/u/a/5/5/4/9/5/0/4/4/5/9/5/0/4/0/1/1/1/1/1/1/7|E#0#5#同#5#2#金#0#5#1#3#3#先#p#||1/2/3/g/2/6/u/a/5/5/4/9/5/9/0/4/5/0/5/9/4/9/1/0/1/1/1/1/1/7|2#6#5#5#5#7#五#0#5#0#1#5#五#p#||1/2/3/g/2/6/u/a/5/5/4/G/5/9/0/4/5/0/5/9/4/9/1/0/1/1/1/1/1/7|";

public static string g_szGoteJongjok1 = "E#0#6#同#5#2#銀#0#5#6#3#3#後#P#||1/7/a/3/5/5/4/7/5/0/2/5/4/5/5/4/g/5/0/4/0/1/1/1/1/1/1/6|E#0#6#同#5#2#銀#0#5#6#3#3#後#P#||1/7/a/3/5/5/4/7/5/9/2/g/4/g/5/4/9/5/0/4/0/1/1/1/1/1/1/6|E#0#6#同#5#2#銀#0#5#6#3#3#後#P#||1/7/a/3/5/5/4/7/5/9/2/g/4/g/5/4/9/5/0/4/0/1/1/1/1/1/1/6|";

public static string g_szGoteJongjok2 = "";

public static string g_szSentePattern = "5＋＋＋-1＋＋＋2＋＋＋+1＋＋＋+1＋＋＋3＋＋＋*4=20以上|16＋＋＋＋&1枚＋＋12=8～12|＋-1＋＋＋＋+5＋＋＋+1＋＋＋+1＋＋＋＋＋＋$4枚＋≠=4=約20";

#region Magic Number
// 戻り値	：	反則の種類
public static int	IS_MEMERROR=(-4);		//メモリ不正
/// <summary>
/// IS_MEMERROR (-4) and IS_OTHER (-3) are negative, so they cannot be mistaken for the non-negative
/// IS_* bit flags below.
/// </summary>
public static int	IS_OTHER=(-3);			//上記２以外の反則

// 駒配置の不正	：	二歩箇条
public static int	IS_LEFT=0x01;
/// <summary>
/// IS_LEFT and IS_RIGHT are separate bits, 1 and 2, so both can be set together as 3 and each
/// tested with &amp;.
/// </summary>
public static int	IS_RIGHT=0x02;
/// <summary>
/// 0x7F = 127 sets the low seven bits, and unlike its neighbours this field is a long, so and-ing
/// an int with it produces a long result.
/// </summary>
public static long	SAME_XAXIS=0x7F;

// 駒配置の不正	：	不動駒箇条
public static int	IS_BACK=0x01;
public static int	IS_FORBACK=0x02;

/// <summary>
/// Continues the bits after IS_BACK (1) and IS_FORBACK (2): IS_FRONT 4, IS_ABOVE 16, IS_FORWAD 32,
/// IS_SIDE 64, with no flag here holding 8. A combination such as IS_FRONT | IS_SIDE is 68.
/// </summary>
public static int	IS_FRONT=0x04;
public static int	IS_ABOVE=0x010;
public static int	IS_FORWAD=0x20;
public static int	IS_SIDE=0x40;
#endregion

// 先手盤面の奥:: 1 = up_koma side
public static int BACK_DIRECT=IS_BACK;
/// <summary>
/// Copies IS_FRONT (4) at type initialization, just as BACK_DIRECT copies IS_BACK (1). This works
/// only because both sources are declared earlier in this declaration. Later changes to IS_FRONT or
/// IS_BACK do not reach these copies.
/// </summary>
public static int FRONT_DIRECT=IS_FRONT;

/// <summary>
/// Has no initializer, so both marks are null until assigned.
/// </summary>
public static string HIGH_PLAYER_MARK;
public static string LOW_PLAYER_MARK;

/// <summary>
/// Player kinds 0 to 2 are constants, so they can serve as switch case labels.
/// </summary>
public const int SS_HUMAN_PLAYER = 0;
public const int SS_COM_KCC = 1;
public const int SS_NET_PLAYER = 2;

/// <summary>
/// Game-result codes: the negatives from -6 to -1 report ending or error conditions, 0 is SS_OK,
/// and the positives run from 1 to 11 with no code 7. Several share values with the move-check
/// codes declared later (SS_NIHU and SS_NOMOVE are both -3, SS_CANTMOVE and SS_UTIHU_TUME both -2,
/// SS_OTE and SS_SENITITE_OTE both -1), so a value has meaning only for the function that returned
/// it.
/// </summary>
public const int SS_HANSOKU_MAKE = -6;
public const int SS_TIME_OUT = -5;
public const int SS_ERROR = -4;
public const int SS_NOMOVE = -3;
public const int SS_UTIHU_TUME = -2;
public const int SS_SENITITE_OTE = -1;
public const int SS_OK = 0;
public const int SS_OTE_ONOPP = 1;
public const int SS_TUMI_ONOPP = 2;
public const int SS_TUMI_ONCOM = 3;
public const int SS_SENITITE = 4;
public const int SS_JISHOGI = 5;
public const int SS_OTE_ONCOM = 6;
public const int SS_TUMIRO_ONOPP = 8;
public const int SS_TUMI_ONOWN = 9;
public const int SS_TUMIRO_ONOWN = 10;
public const int SS_AREADY_ONOPP = 11;

public const int SS_CB_NORMAL = 0;
public const int SS_CB_TSUME_SOLVE = 1;
public const int SS_CB_TSUME_TAISEN = 2;

/// <summary>
/// This group and several after it have no initializer, so every field reads 0 until assigned,
/// and until then all names in a group compare equal. Because they are not const, they
/// cannot appear as switch case labels.
/// </summary>
public static int SS_JONGJOK_DELETE_TREE;
public static int SS_JONGJOK_DELETE_MOVE;
public static int SS_JONGJOK_GOOD;
public static int SS_JONGJOK_BAD;
public static int SS_JONGJOK_PROBLEM;
public static int SS_JONGJOK_NO_USE;
public static int SS_JONGJOK_FIRST_POS;
public static int SS_JONGJOK_LAST_POS;
public static int SS_JONGJOK_EDIT_FREQUENCY;

public static int SS_TORYO;
public static int SS_HANSOKU;
public static int SS_DRAW;
public static int SS_REPLAY_START = -10000;
public static int SS_REPLAY_END;

public static int SS_BEGINER1_LEVEL;
public static int SS_BEGINER2_LEVEL;
public static int SS_BEGINER3_LEVEL;
public static int SS_LOW_LEVEL;
public static int SS_MID_LEVEL;
public static int SS_HIGH_LEVEL;
public static int SS_MOST_LEVEL;
public static int KCC_LEVEL_MAX;

/// <summary>
/// 0 to 7 in the order of the handicap names, 8 the right lance; g_nTeaihatsu further down copies
/// SS_TEAIHATU_HIRATE at type initialization, so later assignments here do not change that copy.
/// </summary>
public static int SS_TEAIHATU_HIRATE = 0;
public static int SS_TEAIHATU_KYOU = 1;
public static int SS_TEAIHATU_KAKU = 2;
public static int SS_TEAIHATU_HISYA = 3;
public static int SS_TEAIHATU_HISYAKYOU = 4;
public static int SS_TEAIHATU_KAKUHISYA = 5;
public static int SS_TEAIHATU_KAKUHISYAKYOU = 6;
public static int SS_TEAIHATU_KAKUHISYAKYOUKEI = 7;
public static int SS_TEAIHATU_MIGIKYOU = 8;

public static int SS_UP = 1;
public static int SS_DOWN = 0;

public static int SS_USE_JOSEKI = 1;
public static int SS_NO_JOSEKI = 0;
public static int SS_USE_PATTERN = 1;
public static int SS_NO_PATTERN = 0;
public static int SS_USE_STUDY = 1;

public static int SS_EM_CURRENT;
public static int SS_EM_HIRATE;
public static int SS_EM_TSUME;
public static int SS_EM_KOMABAKO;
public static int SS_EM_CHANGE;
public static int SS_EM_CANCEL;
public static int SS_EM_OK;

public static int SS_INIT_KIFU = 0;
public static int SS_DEL_KIFU = 1;
public static int SS_POS_ERR;
public static int SS_NOKOMA;
public static int SS_UTSU_DSTKOMA;

/// <summary>
/// Move-check results: the negative codes report a problem with the move or board, while 1 and 2
/// allow the move with promotion either offered or required.
/// </summary>
public const int SS_NIHU = -3;
public const int SS_CANTMOVE = -2;
public const int SS_OTE = -1;
public const int SS_NARUABLE = 1;
public const int SS_MUSTNARU = 2;
public const int SS_BOARDERROR = -7;
public const int SS_NO_OU = -8;

/// <summary>
/// Status values run consecutively from 0 to 4.
/// </summary>
public const int SS_STU_NONE = 0;
public const int SS_STU_REPLAY = 1;
public const int SS_STU_PLAY = 2;
public const int SS_STU_EDIT = 3;
public const int SS_STU_JONGJOKEDIT = 4;

/// <summary>
/// The seven play modes are distinct, 0 to 6.
/// </summary>
public static int PM_NORMAL = 0;
public static int PM_NETGAME = 1;
public static int PM_TSUME_SOLVE = 2;
public static int PM_TSUME_TAISEN = 3;
public static int PM_SEL_OTHER = 4;
public static int PM_HINT = 5;
public static int PM_KENTOU = 6;

public static int SS_ENGINE_NORM = 0;
public static int SS_ENGINE_TSUMESOLVE = 1;
public static int SS_ENGINE_HITSISOLVE = 2;
public static int SS_ENGINE_TSUMECHECK = 3;
public static int SS_ENGINE_HITSICHECK = 4;
public static int SS_ENGINE_TSUMETAISEN = 5;
public static int SS_ENGINE_HITSITAISEN = 6;
public static int SS_ENGINE_TSUMETAISEN_COM = 7;
/// <summary>
/// The only const in this group, fixed at 8; the other engine types run from 0 to 7.
/// </summary>
public const int SS_ENGINE_HITSITAISEN_COM = 8;

/// <summary>
/// On/off pairs: 0 means no and 1 means yes, both for playing to the end and for using randomness.
/// </summary>
public const int SS_NO_TO_END = 0;
public const int SS_PLAY_TO_END = 1;
public const int SS_NO_RAND = 0;
public const int SS_USE_RAND = 1;
/// <summary>
/// Both are 11, so the two are interchangeable by value.
/// </summary>
public const int SS_OTHER_MOVES = 11;
public const int SS_HINT_MOVES = 11;

/// <summary>
/// Single bits 256, 512, 1024 and 2048, all above any value below 256, so one of them can be OR-ed
/// with a smaller index and recovered with AND: 512 | 5 = 517, and 517 &amp; 512 = 512.
/// </summary>
public const int SS_EDIT_POS_BOARD = 256;
public const int SS_EDIT_POS_UPDAI = 512;
public const int SS_EDIT_POS_DOWNDAI = 1024;
public const int SS_EDIT_POS_KOMABAKO = 2048;

public static int SS_KIFU_NUM = 0;
public static int SS_KIFU_INDEX = 1;
public static int SS_KIFU_ONLY = 2;

/// <summary>
/// Result-string indices run from 0 to 29 without gaps: 0 to 5 are plain results, 6 to 15 the J
/// group, 16 to 24 the E group, then 25 to 29. An array looked up with these indices needs at least
/// 30 entries.
/// </summary>
public const int RESULT_STRING_TUMI = 0;
public const int RESULT_STRING_BANCHIK_MAKE = 1;
public const int RESULT_STRING_SENICHITE = 2;
public const int RESULT_STRING_JISHOGI = 3;
public const int RESULT_STRING_TIMEOUT_MAKE = 4;
public const int RESULT_STRING_TORYO = 5;
public const int RESULT_STRING_J_TORYO = 6;
public const int RESULT_STRING_J_BANCHIK = 7;
public const int RESULT_STRING_J_TIMEOUT = 8;
public const int RESULT_STRING_J_TUMI = 9;
public const int RESULT_STRING_J_WIN = 10;
public const int RESULT_STRING_J_DRAW = 11;
public const int RESULT_STRING_J_SENI = 12;
public const int RESULT_STRING_J_JISHOGI = 13;
public const int RESULT_STRING_J_BREAK = 14;
public const int RESULT_STRING_J_LOSE = 15;
public const int RESULT_STRING_E_TORYO = 16;
public const int RESULT_STRING_E_BANCHIK = 17;
public const int RESULT_STRING_E_TIMEOUT = 18;
public const int RESULT_STRING_E_TUMI = 19;
public const int RESULT_STRING_E_WIN = 20;
public const int RESULT_STRING_E_DRAW = 21;
public const int RESULT_STRING_E_SENI = 22;
public const int RESULT_STRING_E_JISHOGI = 23;
public const int RESULT_STRING_E_BREAK = 24;
public const int RESULT_STRING_FUZUMI = 25;
public const int RESULT_STRING_ERROR = 26;
public const int RESULT_STRING_KACHI = 27;
public const int RESULT_STRING_HIKIWAKE = 28;
public const int RESULT_STRING_TUMIRO = 29;

/// <summary>
/// MAX_KIFU_LENGTH and TM_THINK_INTERVAL read 0 until assigned, and _thread is null until a Thread
/// is stored in it.
/// </summary>
public static int MAX_KIFU_LENGTH;
public static bool isContinueGame;
public static Thread _thread;
public static int TM_THINK_INTERVAL;

public static int m_nDojoBackScoreFace;
public static int m_nDojoSetFace;
public static int m_nDojoPrevScoreFace;
public static int m_nPairBackScoreFace;
public static int m_nPairSetFace;
public static int m_nPairPrevScoreFace;
public static bool m_bPairStoryGame;
public static bool m_bPass2Pair;
public static int m_nOpenSaveKifu;
public static bool m_bNaruDlgEnabled;

/// <summary>
/// The record list's items. The counters beside it start at 0 and have to stay within its length.
/// </summary>
public static MOVE_ITEM[] m_MoveArray = Array.ConvertAll(new MOVE_ITEM[MAX_SAVE_KIFU_SIZE], i => new MOVE_ITEM());
public static int m_nRealCount;
public static int m_nRealCount_Save;
public static int m_nViewCount;
public static int m_nCurSetPos;
public static int m_nSItem;
public static int m_nCItem;
public static bool m_bVisible;
public static bool m_bVisiblingFlag;

/// <summary>
/// pszErrKifu and G_SZ_LEVEL are null until assigned. SZ_DOJO_NAMES follows the portraits COMN_chr01..08.
/// </summary>
public static string[] pszErrKifu;
public static string[] G_SZ_LEVEL;
/// <summary>
/// A readonly static with no initializer, so only a static constructor of GameEngine can give it an
/// array; otherwise it stays null.
/// </summary>
public static readonly int[] G_RATING_DAN;
public const int s_showKifuMoves = 2;
public static string[] SZ_DOJO_NAMES = { "売店の店員", "道場の少年", "将棋アイドル", "ラノベ作家", "将棋実況者", "アナスタシア", "早乙女香", "香川愛生" };

public static EngineUserMessage m_eEngineUserMsg;
public static int m_bThinking;
public static int m_nThinkingDots;
public static int m_bComInStartThinkFunc;
public static int m_bShowGameMessage;
public static int m_bShowGameMessageStart;
public static int m_nStartStatus;
public static GAME_STATE m_state;
public static int m_bKifuReplayMode;
public static int m_nKouryoTaken;    // 考慮 units taken on the move in progress (TimeCountProc)
public static int m_bDontShowMes;
public static int m_bFirstInited;
public static int m_bSwitching;
public static List<string> m_sKifuStrings = new List<string>();
public static List<string> m_sShowKifuStrings;
public static MM_SENTE m_furikomaResult;
public static string pdoc_m_InfoGame_sGameResult;
public static PlayerInfo mmm_Player1 = new PlayerInfo();
public static PlayerInfo mmm_Player2 = new PlayerInfo();
public static int m_bIsMe1P;
public static int POS_DAI = 255;
public static int POS_GOMIBAKO;
public static int m_nTurn;
public static int m_nShowKifuNo;
public static int m_nOldShowKifuNo;
public static int m_bMustPlayTitleBgm;
/// <summary>
/// Readonly, so every lock taken on it uses the same monitor. Reassigning a lock object could leave
/// two threads holding different locks at the same time, and readonly prevents that.
/// </summary>
private static readonly object m_lockThink = new object();
public static THINK_TYPE m_thinkType;
public static THINK_TYPE m_thinkType_Prev;
public static PLAY_SETTING g_nSavePlaySetting = new PLAY_SETTING();
public static int m_bAutoPlay;
public static int m_bPauseThinkTimer;
public static int m_nThinkTimerCounter;
/// <summary>
/// TimeSpan is a struct, so this starts as TimeSpan.Zero.
/// </summary>
public static TimeSpan m_CountTime;
public static MOVE[] m_DrawJongjokMoves = MOVE.CreateArray(SS_OTHER_MOVES);
public static MOVE[] m_HintMoves = MOVE.CreateArray(SS_HINT_MOVES);
public static MOVE[] m_BestWorstMoves = MOVE.CreateArray(SS_OTHER_MOVES);
public static int m_bOtherMovable;
public static int m_nThinkRet;
public static int m_nThinkCounter;
public static int m_bTimerEvent;
public static int m_bMustCountTime;
public static int m_nSeExIdx;
public static MOVE_KAISEKI m_moveKaiSeki;
public static int m_nTempWhoWin;
public static int m_nTempType;
public static int m_nTempGameResult;
public static int m_bBanChik;
public static int m_nEndResult;
public static int m_nVicType;
public static int m_bNoHint;
public static int m_bNoMata;
public static int m_bNo3Mode;
public static int m_nJosekiRandID;
public static int m_nBgType;
public static int m_nBackBgType;
public static int m_nBgmType;
public static int m_bShowJongjok;
public static bool m_bKifuKaiSekiStart;
public static int m_bAnimThink;
public static int m_bHintUse;
public static int m_bRotateable;
public static int m_nUserRotateDownPlayNo;
public static int m_fShowedApplet;
public static SHOGI_PLAY_SETTING m_setInfo = new SHOGI_PLAY_SETTING();
public static SHOGI_PLAYER_INFO m_mUpPlayer;
public static SHOGI_PLAYER_INFO m_mDownPlayer;
public static SHOGI_PLAYER_INFO mm_Player1;
public static SHOGI_PLAYER_INFO mm_Player2;
private static int m_bOtherMoving;
private const int MM_TICK_RESULT_BIT_COUNT = 24;
public static int m_nPairCom1_Level;
public static int m_nPairCom2_Level;
public static int m_nPairFirend_Level;

/// <summary>
/// Null until assigned, unlike m_nIniBoard, which is created with 81 entries.
/// </summary>
public static int[] g_nIniBoard;
public static int[] g_nIniKikiBoard;

// String Table
public static string[] g_sKifuY = new string[] {
    "零",//EM_KIFU_YZERO   = 0,//数字の０の代わり
    "１",//EM_KIFU_YONE    = 1,
    "２",//EM_KIFU_YTWO    = 2,
    "３",//EM_KIFU_YTHREE  = 3,
    "４",//EM_KIFU_YFOUR   = 4,
    "５",//EM_KIFU_YFIVE   = 5,
    "６",//EM_KIFU_YSIX    = 6,
    "７",//EM_KIFU_YSEVEN  = 7,
    "８",//EM_KIFU_YEIGHT  = 8,
    "９",//EM_KIFU_YNINE   = 9,
    "十"//EM_KIFU_YJUU    = 10,
};
/// <summary>
/// Both this table and g_sKifuY above have 11 entries, 0 to 10, so the number itself is the index:
/// g_sKanjiNumJP[5] is 五 and index 10 gives 十.
/// </summary>
public static string[] g_sKanjiNumJP = new string[]{
    "零",//%^// EM_KNUM0
    "一",//%$// EM_KNUM1
    "二",//%+// EM_KNUM2
    "三",//%/// EM_KNUM3
    "四",//%*// EM_KNUM4
    "五",//%,// EM_KNUM5
    "六",//%-// EM_KNUM6
    "七",//%.// EM_KNUM7
    "八",//%0// EM_KNUM8
    "九",//%1// EM_KNUM9
    "十" //%2// EM_KTEN
};
/// <summary>
/// Ten entries, for 0 to 9, indexed by the digit itself. g_sArabiNum further down has 9 entries
/// starting at 1, so the same digit needs index d-1 there.
/// </summary>
public static string[] g_sArabiNum1 = new string[]{
    "0", //EM_ANUM0
    "1", //EM_ANUM1
    "2", //EM_ANUM2
    "3", //EM_ANUM3
    "4", //EM_ANUM4
    "5", //EM_ANUM5
    "6", //EM_ANUM6
    "7", //EM_ANUM7
    "8", //EM_ANUM8
    "9"  //EM_ANUM9
};

/// <summary>
/// Sixteen entries, so valid indices are 0 to 15; an index of 16, or any value with bit 128 set, is
/// out of range.
/// </summary>
public static string[] g_sKomaName = new string[]{			// Shogi piece representation				/* KomaName */
/* EM_EMPTY  */  "^",	// Empty square
/* EM_FU     */  "$",	// Pawn
/* EM_KY     */  "+",	// Lance
/* EM_KE     */  "/",	// Knight
/* EM_GI     */  "*",	// Silver
/* EM_KI     */  ",",	// Gold
/* EM_KA     */  "-",	// Bishop
/* EM_HI     */  ".",	// Rook
/* EM_OU     */  "0",	// King
/* EM_KE_NAR */  "2",
/* EM_NY_NAR */  "3",
/* EM_NKE_NAR*/  "4",
/* EM_NGI_NAR*/  "5",
/* EM_NKI_NAR*/  "1",
/* EM_KA_NAR */  "6",	// 馬
/* EM_HI_NAR */  "7",	// 竜
};
// The pieces as the engine's move text names them (PlayVoiceKifuString), by the index of g_sKomaName
public static string[] g_sKomaNameKifu = { "", "歩", "香", "桂", "銀", "金", "角", "飛", "玉", "と", "成香", "成桂", "成銀", "", "馬", "龍" };
/// <summary>
/// The entries are HTML fragments, beginning with a non-breaking-space entity, so they display as
/// intended only where HTML is interpreted. Valid indices run from 0 to 15, as in g_sKomaName.
/// </summary>
public static string[] g_sKomaName_Brd=new string[]{			// Shogi piece representation for Board	/* KomaName */
/* EM_EMPTY  */  "&nbsp",	// Empty square
/* EM_FU     */  "歩",	// Pawn
/* EM_KY     */  "香",	// Lance
/* EM_KE     */  "桂",	// Knight
/* EM_GI     */  "銀",	// Silver
/* EM_KI     */  "金",	// Gold
/* EM_KA     */  "角",	// Bishop
/* EM_HI     */  "飛",	// Rook
/* EM_OU     */  "王",	// King
/* EM_KE_NAR */  "ϑ",
/* EM_NY_NAR */  "성",
/* EM_NKE_NAR*/  "全",
/* EM_NGI_NAR*/  "全",
/* EM_NKI_NAR*/  "と",
/* EM_KA_NAR */  "馬",	// 馬
/* EM_HI_NAR */  "竜",	// 竜
};
/// <summary>
/// The same pieces wrapped in font size=-1 tags, which render one step smaller than the base size
/// in HTML. Valid indices run from 0 to 15, as above.
/// </summary>
public static string[] g_sUpKomaName_Brd=new string[]{		// For Board piece size			/* KomaName */
/* EM_EMPTY  */  "&nbsp",	// Empty square
/* EM_FU     */  "<font size=-1>歩</font>",	// Pawn
/* EM_KY     */  "<font size=-1>香</font>",	// Lance
/* EM_KE     */  "<font size=-1>桂</font>",	// Knight
/* EM_GI     */  "<font size=-1>銀</font>",	// Silver
/* EM_KI     */  "<font size=-1>金</font>",	// Gold
/* EM_KA     */  "<font size=-1>角</font>",	// Bishop
/* EM_HI     */  "<font size=-1>飛</font>",	// Rook
/* EM_OU     */  "<font size=-1>王</font>",	// King
/* EM_KE_NAR */  "<font size=-1>ϑ</font>",
/* EM_NY_NAR */  "<font size=-1>성</font>",
/* EM_NKE_NAR*/  "<font size=-1>全</font>",
/* EM_NGI_NAR*/  "<font size=-1>全</font>",
/* EM_NKI_NAR*/  "<font size=-1>と</font>",
/* EM_KA_NAR */  "<font size=-1>馬</font>",	// 馬
/* EM_HI_NAR */  "<font size=-1>竜</font>",	// 竜
};
/// <summary>
/// Full-width labels with one entry per index 0 to 15, parallel to g_sKomaName, so the same index
/// picks matching entries in both.
/// </summary>
public static string[] g_sControlString = new string[]{		// Control characters for koma            	/* block type */ /* $zKomaTbl */
/* EM_EMPTY  */  "^",// Empty square
/* EM_FU     */  "ｈｐ_Ｐａｗｎ",// 歩
/* EM_KY     */  "ｈｐ_Ｌａｎｃｅ",// 香
/* EM_KE     */  "ｈｐ_Ｋｎｉｇｈｔ",// 桂
/* EM_GI     */  "ｈｐ_Ｓｉｌｖｅｒ",// 銀
/* EM_KI     */  "ｈｐ_Ｇｏｌｄ",// 金
/* EM_KA     */  "ｈｐ_Ｂｉｓｈｏｐ",// 角
/* EM_HI     */  "ｈｐ_Ｒｏｏｋ",// 飛
/* EM_OU     */  "ｈｐ_Ｋｉｎｇ",// 王
/* EM_KE_NAR */  "ｈｐ_ＰｒｏＰａｗｎ",// 成歩
/* EM_NY_NAR */  "ｈｐ_ＰｒｏＬａｎｃｅ",// 成香
/* EM_NKE_NAR*/  "ｈｐ_ＰｒｏＫｎｉｇｈｔ",// 成桂
/* EM_NGI_NAR*/  "ｈｐ_ＰｒｏＳｉｌｖｅｒ",// 成銀
/* EM_NKI_NAR*/  "ｈｐ_Ｎｏｔｈｉｎｇ",// 成金
/* EM_KA_NAR */  "ｈｐ_Ｈｏｒｓｅ",// 馬
/* EM_HI_NAR */  "ｈｐ_Ｄｒａｇｏｎ"// 龍
};

/// <summary>
/// Has no initializer, so it is null until assigned.
/// </summary>
public static string[] g_sCSAKomaName;

/// <summary>
/// Nine entries with 一 at index 0, so digit d sits at index d-1; unlike g_sKanjiNumJP, it has no
/// zero or ten.
/// </summary>
public static string[] g_sKanjiNum = new string[]{
    '一'.ToString(),
    '二'.ToString(),
    '三'.ToString(),
    '四'.ToString(),
    '五'.ToString(),
    '六'.ToString(),
    '七'.ToString(),
    '八'.ToString(),
    '九'.ToString()
};

/// <summary>
/// Uses the same 9-entry, d-1 layout: g_sArabiNum[6] is "7", whereas g_sArabiNum1[7] is "7".
/// </summary>
public static string[] g_sArabiNum = new string[]{
    '1'.ToString(),
    '2'.ToString(),
    '3'.ToString(),
    '4'.ToString(),
    '5'.ToString(),
    '6'.ToString(),
    '7'.ToString(),
    '8'.ToString(),
    '9'.ToString()
};

/// <summary>
/// Even-game start layout in row-major order, 9 rows of 9, with index = row*9 + column. The first
/// three rows hold unmasked pieces, and the last three hold the same pieces plus MASK_GOTE. For
/// example, index 4 is OU (8), 10 is HI (7), 16 is KA (6), 64 is KA+128 = 134, 70 is HI+128 = 135
/// and 76 is OU+128 = 136.
/// </summary>
public static int[] g_nKifBoard = new int[]
	{
 (KY),(KE),(GI),(KI),(OU),(KI),(GI),(KE),(KY),        
 (EMPTY),(HI),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(KA),(EMPTY),        
 (FU),(FU),(FU),(FU),(FU),(FU),(FU),(FU),(FU),        
 (EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),        
 (EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),        
 (EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),        
 (FU+MASK_GOTE),(FU+MASK_GOTE),(FU+MASK_GOTE),(FU+MASK_GOTE),(FU+MASK_GOTE),(FU+MASK_GOTE),(FU+MASK_GOTE),(FU+MASK_GOTE),(FU+MASK_GOTE),
 (EMPTY),(KA+MASK_GOTE),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(EMPTY),(HI+MASK_GOTE),(EMPTY),        
 (KY+MASK_GOTE),(KE+MASK_GOTE),(GI+MASK_GOTE),(KI+MASK_GOTE),(OU+MASK_GOTE),(KI+MASK_GOTE),(GI+MASK_GOTE),(KE+MASK_GOTE),(KY+MASK_GOTE)
	};	
/// <summary>
/// Each has 15 entries, indices 0 to 14, two fewer than the 17-entry mUpDai and mDownDai.
/// </summary>
public static int[] g_nKifUpDai = new int[15];
public static int[] g_nKifDownDai = new int[15];

public static int g_nBrd = 0;		// not read_only

/// <summary>
/// The save, mid and pre copies use the same 81-square and 15-slot sizes as g_nKifBoard and its
/// hands, so Array.Copy between them with those lengths stays in bounds.
/// </summary>
public static int[] g_nSaveBoard = new int[81];
public static int[] g_nSaveUpDai = new int[15];
public static int[] g_nSaveDownDai = new int[15];

public static int[] m_nMidBoard = new int[81];
public static int[] m_nMidUpDai = new int[15];
public static int[] m_nMidDownDai = new int[15];

/// <summary>
/// 400 slots, indices 0 to 399, matching MAX_KIFU_NUM. Entries start at MOVE's default value, and
/// nothing here fills them.
/// </summary>
public static MOVE[] g_moveKifu = new MOVE[400];

/// <summary>
/// Takes the value SS_TEAIHATU_HIRATE has at type initialization, which is 0.
/// </summary>
public static int g_nTeaihatsu = SS_TEAIHATU_HIRATE;

/// <summary>
/// Parallel to g_dwDaiBits: both have 17 entries, so one index selects a pair of values, and the
/// two arrays must keep the same length and order.
/// </summary>
public static uint[] g_dwDaiCode = new uint[]
	{
0x41, 0x1A, 0x1B, 0x1E, 0x0A, 0, 0x20, 0x21, 0x24, 0x2E, 0x36, 0x35, 0x1C, 0x10, 0, 0x30, 0x31
	};
public static uint[] g_dwDaiBits = new uint[]
	{
6,7,7,7,3,0,6,6,7,7,7,7,7,6,0,6,6
	};

/// <summary>
/// These buffers are sized by MAX_MOVE through MOVE.CreateArray and are created once, at type
/// initialization.
/// </summary>
private static MOVE m_moveNext = new MOVE();
private static MOVE[] m_moveHubo = MOVE.CreateArray(MAX_MOVE);
private static MOVE[] m_moveEngine = MOVE.CreateArray(MAX_MOVE);

private static MOVE[] m_moveHint = MOVE.CreateArray(MAX_MOVE);
private static MOVE[] m_moveHintBranch = MOVE.CreateArray(MAX_MOVE);
private static int m_nHintMax = 0;	// the # of moves to be recommended
private static int m_nHintNum = 0;
/// <summary>
/// Has the same MAX_MOVE length as m_moveHint, so one index can address a move and its text.
/// m_nHintMax and m_nHintNum both start at 0.
/// </summary>
private static string[] m_strHint = new string[MAX_MOVE];

private static MOVE m_moveLast = new MOVE();	// last move

private static int m_nMoveResult;	// result

private static int m_nGameStatus;	// the state of game
private static int m_nPlayMode;		// the game mode

private static int m_nEngineType;	// computer is using

private static int m_bRotated;

private static int m_nContinueOuteWho;

/// <summary>
/// Sized by MAX_MOVE_KIFU with a plain new, not MOVE.CreateArray like the buffers above, so its
/// entries start at MOVE's default value.
/// </summary>
private static MOVE[] m_MoveKifu = new MOVE[MAX_MOVE_KIFU];

private static int[] m_nIniDownDai = new int[15];
private static int[] m_nIniUpDai = new int[15];

/// <summary>
/// m_nIniBoard and m_nKikiBoard have 81 squares like the other boards, and the m_nIni hand arrays
/// above have 15 slots.
/// </summary>
private static int[] m_nIniBoard = new int[81];
private static int[] m_nKikiBoard = new int[81];

private static int m_nMannerType;
private static string m_szJongJokFile;

private static string m_szBattleType;

private static PLAY_SETTING m_PlaySetting= new PLAY_SETTING();
private static PLAY_SETTING m_backPlaySetting = new PLAY_SETTING();
private static int m_nIniTurn;

/// <summary>
/// 256 entries, one for every value a byte can hold, so any piece code from 0 to 255, including
/// those with MASK_GOTE, can index it directly: KA+MASK_GOTE = 134 is in range.
/// </summary>
private static int[] m_nKomaBako=new int[256];

private static int m_bSuspendThread;
private static int m_bFindFlag;

private static int m_nPreModeOnHint;
/// <summary>
/// Two int fields declared on one line, both starting at 0.
/// </summary>
private static int m_nbackUpPlayer,m_nbackDownPlayer;
private static int[] m_nPreBoard = new int[81];
private static int[] m_nPreUpDai = new int[15];
private static int[] m_nPreDownDai = new int[15];

private static int m_bDecodeFlag;
private static int m_nCurrentPos;

private static int m_nDepth;
private static int m_bKifuKaiseki;
private static int m_nRandomEngine;
private static int m_bThinkStoped;
private static byte m_byDojoFuri;

/// <summary>
/// Explicitly null until a record array is assigned.
/// </summary>
public static MOVE[] m_pKifu=null;
public static int m_bRoomFlag;
public static int g_nBWThink = 1 ;			/** 先後のコンピュータ側の負担率 **/

/// <summary>
/// internal const, visible throughout the assembly, unlike the private constants above.
/// </summary>
internal const string IDS_HANSOKU = "反則";
internal const string IDS_SENNITITE = "千日手";

/// <summary>
/// Each ThreadStart binds one static entry point when the type initializes, so a Thread can be
/// built from it without creating a new delegate. A ThreadStart method takes no arguments, so each
/// entry point has to read its inputs from the static fields of this class.
/// </summary>
private static ThreadStart comThinkStart = new ThreadStart(ComThink_thread);
private static ThreadStart comDoubtStart = new ThreadStart(ComDoubt_thread);
private static ThreadStart comPairDoubtStart = new ThreadStart(ComPairDoubt_thread);
private static ThreadStart engineJongjokComStart = new ThreadStart(IsEngineJonNGCom_thread); 
private static ThreadStart netComEngineStart = new ThreadStart(NetComEngineEMT_thread);
private static ThreadStart comEngineMySelfStart = new ThreadStart(ComEngineMySelf_Thread);


}

}
