/*
 * Runs scripted shogi lessons on one screen component. Each lesson is a row of command strings
 * that ReadCommand reads one at a time: it types out a speaker's line, or sets the portrait and
 * message window position, the title, a record replay or highlighted squares, or ends the lesson.
 * Directive lines chain straight into the next command through MessageProc, so control pauses only
 * on a talk line, a multi-move replay or the end marker. Buttons and keys go through OnCommand.
 * Going back rebuilds the screen from the start of the row with RestoreCommand rather than undoing
 * steps, and coroutines drive the typewriter and the replay under shared flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Implements MessageControlEvent so the exit confirmation dialog opened by OnCommand can answer
/// through OnClick_MessageControl.
/// </summary>
public class CR_Root : MonoBehaviour, MessageControlEvent
{
	/// <summary>
	/// Message ids for MessageProc. WM_ROOM_COMMAND is the only one handled, and it means "read and
	/// execute the command at m_nRoomCmd".
	/// </summary>
	public enum WM
	{
		WM_ROOM_COMMAND = 1525,
	};
	public enum MASU
	{
		MASU_EMPTY,
		MASU_CENTER,
		MASU_01,
		MASU_02,
		MASU_03,
		MASU_04,
	};
	public enum CHARA_POS
	{
		CHARA_POS_CENTER = 0,
		CHARA_POS_LEFT = 1,
		CHARA_POS_RIGHT = 2,
	};

	/// <summary>
	/// Size of m_nCmdNum, which is indexed by command position, so it must be at least the column
	/// count of g_szCommand.
	/// </summary>
	public const int MAX_CMD = 160;

	/// <summary>
	/// Timer ids passed to StartTimer and EndTimer as ints. ReadCommand calls StartTimer(0) and
	/// StartTimer(1) with literals, so TM_AUTOPLAY must stay 0 and TM_TALK must stay 1.
	/// </summary>
	public enum TM
	{
		TM_AUTOPLAY,
		TM_TALK,
		TM_BLACKIN,
		TM_BLACKOUT,
	};

	/// <summary>
	/// Replay step commands for OnController, numbered from 1. Only ID_STEPFORWARD has a case
	/// there; every other id skips the switch and returns -1.
	/// </summary>
	public enum AUTOPLAY_COMMAND_ID
	{
		ID_GOTOFIRST = 1,
		ID_GOTOLAST,
		ID_STEPFORWARD,
		ID_STEPBACK,
		ID_AUTOPLAY,
		ID_AUTOBACK,
		ID_AUTOPLAYSTOP,
		ID_TENSTEPFORWARD,
		ID_TENSTEPBACK,
	};

	public string[,] g_szCommand = new string[,] {
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][ようこそ、将棋教室へ。##ここでは将棋の基礎知識を説明しています。##まずは教室の皆さんをご紹介しますね。]",
			"/*02:AC[],[COMN_chr02_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[道場の少年][じゃあオレいっちばーん！##オレは道場の少年（たまるまこと）！##名人目指して修行中です！　よろしく！]",
			"/*03:AC[],[COMN_chr05_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][コトマルくんは何でも一番になるのが##大好きなんです。##あ、コトマルくんはアダ名で……]",
			"/*04:AC[],[COMN_chr02_act1],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[道場の少年][オレをコトマルって呼んでいいのは、##オレに勝ったことがある相手だけだから！##そこんとこよろしくです！]",
			"/*05:AC[],[COMN_chr03_act2],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋アイドル][はいはいコトマルの話はここまで。##わたしは将棋アイドル（こだまかおる）です。##将棋は大好きで、部活も将棋部です。]",
			"/*06:AC[],[COMN_chr03_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋アイドル][でも、なかなか強くなれなくて……。##だから毎日も勉強中って感じです。##よろしくお願いします！]",
			"/*07:AC[],[COMN_chr04_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[ラノベ作家][ハイ！　ボクはラノベ作家です。##将棋の思考がビジネスに役立つと聞いて##イギリスから勉強にきましたよ。]",
			"/*08:AC[],[COMN_chr04_act1],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[ラノベ作家][ボクらと共に将棋を学ぶことが、##アナタにイノベーションをもたらすよう、##心から祈っていますよ。]",
			"/*09:AC[],[COMN_chr06_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[アナスタシア][どうもはじめまして。##アナスタシア（かすがいつばき）と申します。##以後よろしくお願いいたします。]",
			"/*10:AC[],[COMN_chr06_act2],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[アナスタシア][新しい将棋仲間に出会えたこと、##とても嬉しく思います。##共に将棋を楽しみましょう。]",
			"/*11:AC[],[COMN_chr07_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[早乙女香][ワシの名は早乙女香（かざまらいぞう）。##まあ……、その………、なんじゃ………。##………………………………………………。]",
			"/*12:AC[],[COMN_chr07_act5],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[早乙女香][よろしくたのむ。##では、次の人。]",
			"/*13:AC[],[COMN_chr01_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[売店の店員][次はありすでいいの？##えっと、ありすです。##苗字は椎木野（しぎの）です。]",
			"/*14:AC[],[COMN_chr01_act2],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[売店の店員][将棋はオモシロくて好きです。##みんなもやさしくて好きです。##もっと上手くなりたいです。]",
			"/*15:AC[],[COMN_chr05_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][これで一通り自己紹介は終わりましたね。##では、最後に私の……]",
			"/*16:AC[],[COMN_chr08_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[香川愛生][なんと、新人さんがお見えとは！##ご挨拶が遅れてしまい申し訳ありません。##ご覧の通り、私は心より将棋を愛する者。]",
			"/*17:AC[],[COMN_chr08_act2],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[香川愛生][その名も人呼んで、香川愛生！##あなたが本気で将棋を指したくなった時は、##遠慮無くいつでも呼んでください。]",
			"/*18:AC[],[COMN_chr08_act6],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[香川愛生][ではまた！##ハハハハハハ………………]",
			"/*19:AC[],[COMN_chr05_act8],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][え、えーっと……。##将棋が大好きな方ならどなたでも大歓迎、##ということで、改めまして……。]",
			"/*20:AC[],[COMN_chr05_act2],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][私は将棋実況者（かぐらざかしずか）です。##わかりやすく、そして楽しく将棋の基礎を##理解してもらえるように頑張りますね。]",
			"/*21:AC[],[COMN_chr05_act3],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][では、将棋教室を始めましょう。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][何事も基本が大事！##というわけで、将棋の基本ルールを##説明させていただきます。]",
			"/*02:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[将棋とは]*/",
			"/*00:@KIFU[202,0~0]*/",
			"[将棋実況者][将棋は、縦横９マスに区切られた盤面と##８種類４０枚の駒を使って、##２人で行うボードゲームです。]",
			"/*00:@KIFU[202,0~6]*/",
			"/*03:AC[],[COMN_chr02_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[202,6~6]*/",
			"[道場の少年][こうやって、２人で交代しながら、##駒を動かしていくんだよね。##一度に動かせる駒は１つだけなんだ。]",
			"/*04:AC[],[COMN_chr03_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋アイドル][将棋にはパスがないんですよ。##だから必ず１つずつ交互に##駒を動かすことになるんです。]",
			"/*05:AC[],[COMN_chr04_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[ラノベ作家][先に駒を動かす方を“先手（せんて）”、##後に動かす方を“後手（ごて）”##と呼びます。わかりやすいです。]",
			"/*06:AC[],[COMN_chr07_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[早乙女香][将棋を行うことを“将棋を指す”と言うのも##覚えておいた方がいいぞ。##辞書にも書いてあるからの。]",
			"/*07:AC[],[COMN_chr06_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[202,6~6]*/",
			"[アナスタシア][呼び方といえば、将棋の対戦は##“対局（たいきょく）”と呼ばれます。##数え方は一局、二局……となります。]",
			"/*08:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[202,6~9]*/",
			"/*09:AC[],[COMN_chr05_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[202,9~9]*/",
			"[将棋実況者][対局中、自分の駒を相手の駒の上に置くと、##相手の駒を取ることができます。##取った駒は“持ち駒”といいます。]",
			"/*00:@KIFU[202,9~11]*/",
			"/*10:AC[],[COMN_chr04_act1],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[202,11~11]*/",
			"[ラノベ作家][持ち駒は、次の手番から自分の駒として##盤面の好きな位置に置くことができますよ。##マーベラス！]",
			"/*11:AC[],[COMN_chr02_act1],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[202,11~11]*/",
			"[道場の少年][そうやって交代で駒を動かしていって、##相手の“玉将（ぎょくしょう）”って駒を##先に取った方が勝ちってことです！]",
			"/*12:AC[],[COMN_chr03_act2],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[201,0~0]*/",
			"/*00:@MASU[EXCEPTION_1]*/",
			"[将棋アイドル][次の手で玉将を取ることのできる状態を##“王手（おうて）”と呼びます。##飛車（ひしゃ）が玉将を狙ってますよ。]",
			"/*13:AC[],[COMN_chr01_act2],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[201,0~1]*/",
			"/*00:@MASU[EXCEPTION_1]*/",
			"[売店の店員][王手をかけられちゃった人は、##次の手で玉将を取られないように##逃げなきゃダメなんだよ。]",
			"/*14:AC[],[COMN_chr06_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@MASU[EMPTY]*/",
			"[アナスタシア][何を指しても王手がくつがえらない状況を##“詰み”といいます。詰みになった時点で、##その対局の勝敗が確定するわけです。]",
			"/*15:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[将棋とは]*/",
			"[将棋実況者][ですから詰みになった時点で対局は終了。##つまり“終局”となります。##これが将棋の基本ルールです。]",
			"/*16:AC[],[COMN_chr07_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[先手後手の決め方]*/",
			"[早乙女香][ちなみに、先手と後手の決め方じゃが、##通常は上位者が後手、##下位者が先手となるのじゃ。]",
			"/*17:AC[],[COMN_chr02_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"[道場の少年][ただし、同じ強さの人が対局するときは、##“振り駒（ふりごま）”という方法で##先手後手を決めるんだ。]",
			"/*18:AC[],[COMN_chr03_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[203,0~0]*/",
			"[将棋アイドル][振り駒は、片方が“歩兵（ふひょう）”##という駒を５枚持ち、それを##サイコロのように振るんですよ。]",
			"/*19:AC[],[COMN_chr04_act1],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[205,0~0]*/",
			"[ラノベ作家][駒が３枚以上表（歩兵）を向いていたら##振った方が先手です！]",
			"/*20:AC[],[COMN_chr01_act1],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[先手後手の決め方]*/",
			"/*00:@KIFU[204,0~0]*/",
			"[売店の店員][３枚以上裏（と）を向いていたら、##振った方が後手になるんだよ。]",
			"/*21:AC[],[COMN_chr05_act1],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][対局開始から終局までご説明したところで、##基本ルールの説明はお終いとしましょう。##お疲れ様でした。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[駒の基本的な動き]*/",
			"[将棋実況者][８種類の将棋の駒には、駒の種類ごとに##決められた動かし方があります。これから、##その基本を説明させていただきます。]",
			"/*02:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][まずは、各駒の動かし方に共通する##３つの基本からいきましょう。]",
			"/*03:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][その１。##味方の駒の上に置くことはできません。]",
			"/*04:AC[],[COMN_chr02_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@MASU[EMPTY]*/",
			"[道場の少年][相手の駒の上に置くと、その駒を取ることが##できるけど、味方の駒は取れないもんね。##だから置けないんだよ。]",
			"/*05:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[307,0~0]*/",
			"/*00:@MASU[EXCEPTION_11]*/",
			"[将棋実況者][その２。##敵味方を問わず、他の駒を飛び越えて##移動することはできません。]",
			"/*06:AC[],[COMN_chr06_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@MASU[EMPTY]*/",
			"[アナスタシア][ただし、例外となる駒が１種類ありますが、##その説明は後回しにしましょう。##今は気にされなくとも結構ですよ。]",
			"/*07:AC[],[COMN_chr05_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[310,0~1]*/",
			"[将棋実況者][その３。##持ち駒は、手に入れた次の手番から、##好きなところに置くことができます。]",
			"/*08:AC[],[COMN_chr01_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[309,0~0]*/",
			"[売店の店員][相手から取った駒を##持ち駒っていうんだよ。##持ち駒は駒台に並べて置くの。]",
			"/*09:AC[],[COMN_chr03_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[309,0~1]*/",
			"[将棋アイドル][駒台の持ち駒を盤上に打つ時は、##駒の種類に関わらず、どんな駒でも##空いているマスに自由に打てるんです。]",
			"/*10:AC[],[COMN_chr05_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][これも、条件によっては空いていても##置けないマスがあるのですが、それは##「反則（禁手）」の項目でご説明します。]",
			"/*11:AC[],[COMN_chr04_act6],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[309,1~1]*/",
			"[ラノベ作家][将棋は通常“指す”というのですが、##持ち駒を置く時だけ“打つ”といいますよ。##日本語難しいです。]",
			"/*12:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@TITLE[駒の基本的な動き]*/",
			"[将棋実況者][以上の３つが、各駒に共通する##基本的な動作になります。]",
			"/*13:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][次に、８種類の駒それぞれの説明に##移らせていただきます。]",
			"/*14:AC[],[COMN_chr05_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[歩兵]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[312,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][歩兵（ふひょう）。##前方に１マスだけ動くことができる駒です。##一文字では“歩”と表記します。]",
			"/*15:AC[],[COMN_chr03_act2],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[香車]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[308,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋アイドル][香車（きょうしゃ）。##前に向かって一直線、好きなだけ動けます。##一文字では“香”と表記します。]",
			"/*16:AC[],[COMN_chr04_act1],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[桂馬]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[306,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[ラノベ作家][桂馬（けいま）。##前２マス、横１マスの位置へジャンプです！##一文字では“桂”と表記しますよ。]",
			"/*17:AC[],[COMN_chr06_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[桂馬]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[306,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[アナスタシア][そう。桂馬こそ、他の駒を飛び越えての##移動は不可能という、駒の基本動作の##制約から解き放たれた唯一の駒。]",
			"/*18:AC[],[COMN_chr06_act1],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[桂馬]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[305,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[アナスタシア][他の駒を飛び越えることができる##例外の１種類の駒なのです。]",
			"/*19:AC[],[COMN_chr02_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[銀将]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[304,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[道場の少年][銀将（ぎんしょう）。##前方と斜めの５方向に１マス動けます。##一文字では“銀”と表記します。]",
			"/*20:AC[],[COMN_chr03_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[金将]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[303,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋アイドル][金将（きんしょう）。##前３方向と左右と後ろに１マス動けます。##一文字では“金”と表記します。]",
			"/*21:AC[],[COMN_chr04_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[角行]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[302,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[ラノベ作家][角行（かくぎょう）。##斜め４方向に好きなだけ動けますね。##一文字では“角”と表記しますよ。]",
			"/*22:AC[],[COMN_chr01_act2],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[飛車]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[311,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[売店の店員][飛車（ひしゃ）。##前後左右に好きなだけ動けます。##一文字では“飛”です。]",
			"/*23:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[玉将、王将]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[301,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][玉将（ぎょくしょう）、##王将（おうしょう）。##一文字では“玉”“王”と表記します。]",
			"/*24:AC[],[COMN_chr02_act2],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[道場の少年][駒の周り全８方向に１マス動けます！##取られたら負けになってしまう、##一番大事な駒なんです！]",
			"/*25:AC[],[COMN_chr07_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[玉将、王将]*/",
			"/*00:@KIFU[301,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[早乙女香][玉と王は先手、後手で使い分ける。##玉は先手、王は後手が持つ駒じゃ。]",
			"/*26:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@MASU[EMPTY]*/",
			"[将棋実況者][以上が８種類の駒の基本説明となります。##駒にはまだ別の動かし方があるのですが、##ひとまずここでお終いにしましょう。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成る]*/",
			"[将棋実況者][駒の動作には“成る”と呼ばれる、##駒の移動範囲を変化させるものがあります。##今回は、その説明をさせていただきます。]",
			"/*02:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@MASU[EXCEPTION_1111]*/",
			"[将棋実況者][将棋はお互いの手前３マスがそれぞれの##陣地となります。##対局開始時に駒が並ぶエリアですね。]",
			"/*03:AC[],[COMN_chr05_act1],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[403,0~1]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@MASU[EXCEPTION_111]*/",
			"[将棋実況者][そして、相手陣地に駒を侵入させると、##その駒を裏返すことができるのです。]",
			"/*04:AC[],[COMN_chr05_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][これを“成る”といい、##裏返った駒を“成駒”といいます。##成駒になると動ける範囲が変化します。]",
			"/*05:AC[],[COMN_chr06_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[アナスタシア][ちなみに成るは“陣地に入る”以外にも、##“陣地内を動く”“陣地から出る”の##いずれかの条件を満たすことで可能です。]",
			"/*06:AC[],[COMN_chr07_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[早乙女香][それらの条件を満たしたとしても、##成るか成らないかは自由じゃ。##駒の動きを変えたくない時もあろう。]",
			"/*07:AC[],[COMN_chr04_act1],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成る]*/",
			"/*00:@KIFU[403,1~1]*/",
			"/*00:@MASU[EXCEPTION_111]*/",
			"[ラノベ作家][成らないことを“不成（ならず）”と##いいますよ。##漢字カッコイイです。]",
			"/*08:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][それでは“成駒”の動かし方を##順番にご説明します。]",
			"/*09:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[と金]*/",
			"/*00:@KIFU[401,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][と金（ときん）。##“歩”が成った駒です。##一文字では“と”と表記します。]",
			"/*10:AC[],[COMN_chr02_act1],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[と金]*/",
			"/*00:@KIFU[401,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[道場の少年][と金になると、金と同じように##前３方向と左右と後ろに１マス動けるように##なるんだ。超進化って感じ！]",
			"/*11:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成香]*/",
			"/*00:@KIFU[406,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][成香（なりきょう）。##“香車”が成った駒です。##一文字では“杏”と表記します。]",
			"/*12:AC[],[COMN_chr03_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋アイドル][成香も金と同じく、##前３方向と左右と後ろに１マス動けるように##なります。]",
			"/*13:AC[],[COMN_chr03_act2],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成香]*/",
			"/*00:@KIFU[406,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋アイドル][ただし、前に何マスでも動ける特性が##なくなっちゃうんです。##成るかどうか迷っちゃいます。]",
			"/*14:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成桂]*/",
			"/*00:@KIFU[405,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][成桂（なりけい）。##“桂馬”が成った駒です。##一文字では“圭”と表記します。]",
			"/*15:AC[],[COMN_chr04_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[ラノベ作家][成桂も金と同じ性能になって、##前３方向と左右と後ろに１マス動けるように##なりますよ。]",
			"/*16:AC[],[COMN_chr04_act7],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成桂]*/",
			"/*00:@KIFU[405,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[ラノベ作家][でも、駒を飛び越せるジャンプ能力を##失ってしまうのです！##ショッキング！]",
			"/*17:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成銀]*/",
			"/*00:@KIFU[404,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][成銀（なりぎん）。##“銀将”が成った駒です。##一文字では“全”と表記します。]",
			"/*18:AC[],[COMN_chr07_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[早乙女香][成銀も金と同じように、##前３方向と左右と後ろに１マス動けるように##なるのじゃ。]",
			"/*19:AC[],[COMN_chr07_act1],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成銀]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[404,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[早乙女香][しかし、斜め後ろには動けなくなる。##成るか成らないか。##その判断がとても重要な駒じゃ。]",
			"/*20:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[竜馬]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[408,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][竜馬（りゅうま）。##“角行”が成った駒です。##一文字では“馬”と表記します。]",
			"/*21:AC[],[COMN_chr06_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[アナスタシア][斜め方向の好きな範囲に加え、##前後左右に１マス動くことが可能になり、##能力が大幅に向上します。]",
			"/*22:AC[],[COMN_chr06_act2],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[竜馬]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[408,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[アナスタシア][角行と玉将の能力を併せ持つ、##頼もしい駒へと成長を遂げるのです。]",
			"/*23:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[竜王]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[407,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[将棋実況者][竜王（りゅうおう）。##“飛車”が成った駒です。##一文字表記は“竜”または“龍”です。]",
			"/*24:AC[],[COMN_chr01_act1],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[竜王]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@KIFU[407,0~0]*/",
			"/*00:@MASU[CENTER]*/",
			"[売店の店員][前後左右の好きな範囲と##斜め方向に１マス動けるようになります。##飛車と玉将が合体したみたい。]",
			"/*25:AC[],[COMN_chr05_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@MASU[EMPTY]*/",
			"/*00:@TITLE[成りの例外]*/",
			"/*00:@KIFU[402,0~1]*/",
			"[将棋実況者][なお、成ることができるのは##今ご説明した６種類の駒のみです。##王と金は成ることができません。]",
			"/*26:AC[],[COMN_chr05_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][加えて、一度成った駒は元には戻せません。##駒によっては成ると特性が消えてしまう為、##成りは状況に応じて行いましょう。]",
			"/*25:AC[],[COMN_chr05_act2],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[成りの例外]*/",
			"/*00:@KIFU[402,1~1]*/",
			"[将棋実況者][ただし、成駒を取ったり取られたりして、##相手の持ち駒になった場合は、元の駒に##戻ります。覚えておいてくださいね。]",
			"/*26:AC[],[COMN_chr05_act1],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][駒の動かし方を覚える事が、##将棋を覚えるための第一歩です。##頑張って覚えてくださいね。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[詰み]*/",
			"[将棋実況者][将棋の勝ち負けは、どちらかの玉将が##取られた時点で決まるのですが、その点を##もう少し詳しく説明させていただきます。]",
			"/*02:AC[],[COMN_chr05_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[502,0~0]*/",
			"[将棋実況者][この盤面をご覧ください。##今はまだ勝ち負けが決まっていない##状態ですが……]",
			"/*03:AC[],[COMN_chr05_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[502,0~1]*/",
			"[将棋実況者][このマスに金将で“王手”をかけると、##相手の玉はどこに逃げても##必ず取られてしまいます。]",
			"/*04:AC[],[COMN_chr05_act2],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[502,1~1]*/",
			"[将棋実況者][このような防ぎようのない王手をかけられた##状態を“詰み”といい、この時点で##“王手をかけた側”の勝ちになります。]",
			"/*05:AC[],[COMN_chr02_act7],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[501,0~1]*/",
			"[道場の少年][王手をかけられているのに玉を守らず##別の手を指すと反則になるんだよ！##気をつけてください！]",
			"/*06:AC[],[COMN_chr04_act4],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[504,0~1]*/",
			"[ラノベ作家][ワザと玉を取られるように指すことも##反則なのですよ。例えば、歩兵の目の前に##王将を指したりしちゃダメなのです。]",
			"/*07:AC[],[COMN_chr03_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[504,1~1]*/",
			"[将棋アイドル][だから、詰まれてないのに玉将を##取られた場合、ルール上の判定では、##反則負けになるんですよ。]",
			"/*08:AC[],[COMN_chr01_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[詰み]*/",
			"/*00:@KIFU[--,--]*/",
			"[売店の店員][ちゃんとした将棋の勝ち負けは、##詰みで決まるってことだよね。]",
			"/*09:AC[],[COMN_chr07_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[投了]*/",
			"[早乙女香][詰みで勝負が決まるのは基本の話。##しかし、将棋では詰みになる前に##負けを宣言する事もできるのじゃ。]",
			"/*09:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[投了]*/",
			"[将棋実況者][これを“投了”といい、これ以上指しても##勝つ見込みが無い場合に行います。]",
			"/*10:AC[],[COMN_chr06_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[投了]*/",
			"[アナスタシア][将棋の強い人ほど、先の展開を読むことが##できるため、投了するタイミングも##早くなるのです。]",
			"/*11:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][と、基本的な勝敗の決定については##以上ですが、今回はせっかくなので##特殊な決着についてもご説明しますね。]",
			"/*12:AC[],[COMN_chr05_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[千日手]*/",
			"/*00:@KIFU[503,0~12]*/",
			"[将棋実況者][このように１つの対局の中で、##全く同じ状態が４回現れた場合、##その対局は無効になります。]",
			"/*13:AC[],[COMN_chr05_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][これを“千日手（せんにちて）”##といいます。]",
			"/*14:AC[],[COMN_chr05_act3],[0,-250],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[503,12~12]*/",
			"[将棋実況者][現在のプロのルールでは、千日手となると##先手後手を交代して指し直しになりますが、##このゲームでは引き分け判定になります。]",
			"/*15:AC[],[COMN_chr06_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[506,0~13]*/",
			"[アナスタシア][ただし千日手でも##このように連続王手によって成立した場合、##結果が変わってくるのです。]",
			"/*16:AC[],[COMN_chr03_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[505,0~12]*/",
			"[将棋アイドル][連続王手で同じパターンの動きが３回続いた##場合、４回目は“王手をかけている側”が##違う手を指すのがルールなんです。]",
			"/*17:AC[],[COMN_chr07_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[506,0~13]*/",
			"[早乙女香][それを無視して４回目も同じパターンで##王手をかけた場合、“王手をかけた側”の##反則負けとなるのじゃ。]",
			"/*14:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[千日手]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][いくら本気で相手を落としたくても、##３回以上同じパターンで迫っちゃダメって##いうことなんですよ、きっと。]",
			"/*15:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][反則は他にもありますが、そのご説明は##機会を改めてにいたしましょう。##では今回はここまで。お疲れ様でした。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][それでは、将棋における反則、##“禁じ手（きんじて）”について##説明させていただきます。]",
			"/*02:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][ワザと玉を取られるように指すことや、##連続王手による千日手が反則だということは##「勝敗の決定」の項目で触れましたね。]",
			"/*03:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][他にも色々反則はありますが、##その中でも特に覚えていただきたいものを##これから説明させていただきます。]",
			"/*04:AC[],[COMN_chr02_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[二歩]*/",
			"/*00:@KIFU[--,--]*/",
			"[道場の少年][将棋の反則といえば、##まずは“二歩（にふ）”だよね！]",
			"/*05:AC[],[COMN_chr05_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[605,0~0]*/",
			"[将棋実況者][では、こちらをご覧ください。##盤上には歩兵があり、##持ち駒にも歩兵がありますね。]",
			"/*06:AC[],[COMN_chr05_act3],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[605,0~1]*/",
			"[将棋実況者][この歩と同じ縦列に##別の歩を指すと反則になります。##これを“二歩”といいます。]",
			"/*07:AC[],[COMN_chr01_act2],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[606,0~1]*/",
			"[売店の店員][でも、歩兵が成った“と金”なら、##同じタテの列に歩兵を打っても##二歩にはならないんだよ。]",
			"/*08:AC[],[COMN_chr04_act7],[0,-150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[二歩]*/",
			"/*00:@KIFU[606,1~1]*/",
			"[ラノベ作家][元は同じ歩兵仲間だというのに、##と金と歩兵は全く別の扱いになるのです。##将棋とはシビアなのですね。]",
			"/*09:AC[],[COMN_chr06_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@TITLE[行き所のない駒]*/",
			"[アナスタシア][次は“行き所のない駒”について、##お話するのがいいかと思います。]",
			"/*10:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][“行き所のない駒”というのは、##駒を動かせないマスに打つ反則のことです。]",
			"/*11:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[601,0~1]*/",
			"[将棋実況者][例えば、このマスに持ち駒の歩兵を打つと、##前にしか進めない歩兵は、これ以上##どこにも動くことができません。]",
			"/*12:AC[],[COMN_chr03_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[602,0~1]*/",
			"[将棋アイドル][こんな風に“成り”を行わずに指した場合も##同じく反則ですよ。歩兵のままでは後ろに##下がれないので、ここで行き詰まりです。]",
			"/*13:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][将棋では駒が行き詰まるように指すことも##禁止となっているので、行き詰まった駒は##成ることを忘れないようにしてください。]",
			"/*14:AC[],[COMN_chr07_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[行き所のない駒]*/",
			"/*00:@KIFU[602,1~1]*/",
			"[早乙女香][この反則は“歩兵”以外に、##“香車”や“桂馬”でも起こり得る。##注意することじゃ。]",
			"/*15:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[打ち歩詰め]*/",
			"/*00:@KIFU[603,0~0]*/",
			"[将棋実況者][最後に“打ち歩詰め（うちふづめ）”に##ついて、ご説明します。]",
			"/*16:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[603,0~1]*/",
			"[将棋実況者][この局面では、##持ち駒の歩兵をこのマスに打つことで##“詰み”になりますね。]",
			"/*17:AC[],[COMN_chr05_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[603,1~1]*/",
			"[将棋実況者][しかし将棋のルールでは##この歩を打つと反則になります。##これを“打ち歩詰め”といいます。]",
			"/*18:AC[],[COMN_chr06_act3],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[604,0~3]*/",
			"[アナスタシア][歩兵を使って詰みにする場合は、##持ち駒以外の歩兵、つまり盤上にある##歩兵を使わなければならないのです。]",
			"/*19:AC[],[COMN_chr01_act2],[0,-350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[打ち歩詰め]*/",
			"/*00:@KIFU[604,3~3]*/",
			"[売店の店員][持ち駒の歩兵を打った時だけ反則なの。##盤上の歩兵を動かして“詰み”にした時は##大丈夫なんだよ。]",
			"/*20:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][基本として抑えておきたい反則については##以上となります。]",
			"/*21:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][禁じ手は指した時点で反則負けになって##しまいます。うっかり行わないように##注意してくださいね。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][対局開始の駒の並びは決まっていますが、##その後の駒の動かし方は自由。##ですから、戦法も数多く存在します。]",
			"/*02:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][しかし大体の戦法は、##将棋の二大戦法といわれるものの##どちらかに分類することができます。]",
			"/*03:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[将棋の二大戦法]*/",
			"[将棋実況者][それが、“居飛車（いびしゃ）”と##“振り飛車（ふりびしゃ）”です。##今回は、その二大戦法を説明いたします。]",
			"/*04:AC[],[COMN_chr02_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[道場の少年][居飛車戦法と振り飛車戦法の違いは、##飛車を配置する位置にあるんだよね。]",
			"/*05:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][一般的に、相手陣地への攻撃に使用する駒は##飛車、角行、銀将、桂馬、歩兵です。##香車は下から狙い撃つタイプですね。]",
			"/*06:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[将棋の二大戦法]*/",
			"[将棋実況者][中でも、前後左右に大きく動ける飛車は、##攻撃の要となる強い力を持っているため、##その配置が大きな影響をもたらすのです。]",
			"/*07:AC[],[COMN_chr05_act3],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[居飛車]*/",
			"/*00:@KIFU[703,0~0]*/",
			"[将棋実況者][まず居飛車ですが、その字が示すとおり、##飛車を初期配置の場所に置いて進める##戦法のことです。]",
			"/*08:AC[],[COMN_chr06_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[703,0~3]*/",
			"[アナスタシア][飛車を動かさない場合、その分、他の駒を##動かせるわけですから、主導権を取りやすい##といわれています。]",
			"/*09:AC[],[COMN_chr03_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[居飛車]*/",
			"/*00:@KIFU[703,3~3]*/",
			"[将棋アイドル][飛車を動かしても、初期配置の周辺、##自陣中央より右に配置されていれば、##居飛車とされるんですよ。]",
			"/*10:AC[],[COMN_chr07_act3],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[袖飛車]*/",
			"/*00:@KIFU[714,0~1]*/",
			"[早乙女香][例えば、飛車をここに配置する##“袖飛車（そでびしゃ）”も##居飛車に分類されるのじゃ。]",
			"/*11:AC[],[COMN_chr04_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[袖飛車]*/",
			"/*00:@KIFU[713,0~22]*/",
			"[ラノベ作家][袖飛車は、相手の玉将の動きに合わせた##奇襲戦法として使われたりしますね。##近づいてきた玉将をロックオン！]",
			"/*12:AC[],[COMN_chr02_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@KIFU[--,--]*/",
			"[道場の少年][将棋盤の横のラインを段（だん）、##縦のラインを筋（すじ）って##数えるんだけど……]",
			"/*13:AC[],[COMN_chr02_act3],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[右四間飛車]*/",
			"/*00:@KIFU[702,0~1]*/",
			"[道場の少年][飛車を４筋目に移動する、##“右四間飛車（みぎしけんびしゃ）”も##居飛車に分類されるんだよね。]",
			"/*14:AC[],[COMN_chr03_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[右四間飛車]*/",
			"/*00:@KIFU[710,0~26]*/",
			"[将棋アイドル][敵陣を横から攻めようとする場合や、##相手が動かしてきた飛車に対抗する場合に##右四間飛車は有効な手だと思います。]",
			"/*15:AC[],[COMN_chr01_act2],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[ひねり飛車]*/",
			"/*00:@KIFU[701,0~12]*/",
			"[売店の店員][“ひねり飛車”っていう戦法も##居飛車になるんだよ。##こんな風に飛車を前に出すの。]",
			"/*16:AC[],[COMN_chr04_act1],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[ひねり飛車]*/",
			"/*00:@KIFU[701,13~32]*/",
			"[ラノベ作家][こうして左へアタックする戦法です。##飛車の移動範囲のなせる技ですね。##ひねってます！]",
			"/*17:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@TITLE[振り飛車]*/",
			"[将棋実況者][これら、飛車を初期配置周辺に置いて戦う##居飛車に対し、飛車を自陣の中央より左側に##動かして戦う戦法を振り飛車といいます。]",
			"/*18:AC[],[COMN_chr01_act1],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[振り飛車]*/",
			"/*00:@KIFU[709,0~7]*/",
			"[売店の店員][将棋では飛車を動かす事を##“飛車を振る”っていうから、##振り飛車って呼ばれるんだって。]",
			"/*19:AC[],[COMN_chr07_act3],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[中飛車]*/",
			"/*00:@KIFU[715,0~1]*/",
			"[早乙女香][自陣の中央の５筋に飛車を振る戦法を##“中飛車（なかびしゃ）”というのじゃ。]",
			"/*20:AC[],[COMN_chr07_act1],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[中飛車]*/",
			"/*00:@KIFU[711,0~30]*/",
			"[早乙女香][中飛車は、金銀を左右に配して、##居飛車からの攻めを全面的に受けとめようと##するところがあるな。]",
			"/*21:AC[],[COMN_chr06_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[中飛車]*/",
			"/*00:@KIFU[711,30~43]*/",
			"[アナスタシア][相手の玉将を威圧し、中央突破を狙える戦法##ですが、金銀が左右にわかれているため、##自陣の玉将を守り辛くはなりますね。]",
			"/*22:AC[],[COMN_chr03_act3],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[四間飛車]*/",
			"/*00:@KIFU[707,0~1]*/",
			"[将棋アイドル][飛車を左から４筋目に動かす戦法を##“四間飛車（しけんびしゃ）”と##いいます。]",
			"/*23:AC[],[COMN_chr02_act3],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[四間飛車]*/",
			"/*00:@KIFU[708,0~21]*/",
			"[道場の少年][四間飛車は振り飛車の中で##最も攻守のバランスがいいって##有名な戦法なんだよね。]",
			"/*24:AC[],[COMN_chr01_act2],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[三間飛車]*/",
			"/*00:@KIFU[706,0~1]*/",
			"[売店の店員][飛車の配置を左から３筋目にすると##“三間飛車（さんけんびしゃ）”と##呼ばれる戦法になります。]",
			"/*25:AC[],[COMN_chr04_act6],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[三間飛車]*/",
			"/*00:@KIFU[705,0~31]*/",
			"[ラノベ作家][四間飛車より攻撃的な戦法で、早く攻撃を##仕掛けたい場合に選ばれたりします。##早く攻めるのは急戦（きゅうせん）ですね。]",
			"/*26:AC[],[COMN_chr06_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[向かい飛車]*/",
			"/*00:@KIFU[704,0~3]*/",
			"[アナスタシア][相手の飛車の初期配置と向かい合う場所に##飛車を振ると“向かい飛車”といわれる##戦法になります。]",
			"/*27:AC[],[COMN_chr07_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[向かい飛車]*/",
			"/*00:@KIFU[712,0~35]*/",
			"[早乙女香][相手が飛車の前の歩兵を動かしてきた場合に##威力を発揮することのできる戦法じゃな。]",
			"/*28:AC[],[COMN_chr03_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[向かい飛車]*/",
			"/*00:@KIFU[704,3~3]*/",
			"[将棋アイドル][ちなみに相手も振り飛車で、お互いの飛車が##向かい合わない場合でも、この位置に振ると##向かい飛車と呼ばれるんですよ。]",
			"/*29:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][居飛車、振り飛車、それぞれの飛車の位置で##色々な戦い方がありますから、その全てを##覚えるのは大変です。]",
			"/*30:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][まずは居飛車か振り飛車どちらかに決めて、##戦い方を覚えていくのがいいと思います。]",
			"/*31:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][いい戦法を思いついたら、教えて下さいね。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][攻めなければ勝つことはできませんが、##守りをおろそかにしても、また勝利からは##遠ざかってしまいます。]",
			"/*02:AC[],[COMN_chr05_act1],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][というわけで、“囲い（かこい）”と##呼ばれる、玉将を守る形について##ご説明させていただきます。]",
			"/*03:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][将棋の戦法は“居飛車”と“振り飛車”の##大きく２つにわかれると、戦法のところで##ご説明させていただきました。]",
			"/*04:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][通常、飛車を配置した側で攻撃を行うため、##玉将は飛車から遠く離した位置に移動させ、##金将や銀将で守りを堅めます。]",
			"/*05:AC[],[COMN_chr01_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[売店の店員][だから囲いも居飛車か振り飛車、##それぞれの戦法に合わせた##色々な形があるんだよ。]",
			"/*06:AC[],[COMN_chr05_act2],[0,150],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][ここで全ての囲いを説明することは##できませんので、代表的なものを##ご紹介させていただきますね。]",
			"/*07:AC[],[COMN_chr05_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[矢倉囲い]*/",
			"/*00:@KIFU[806,0~0]*/",
			"[将棋実況者][最初は“矢倉囲い（やぐらがこい）”と##呼ばれる囲いです。]",
			"/*08:AC[],[COMN_chr02_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[806,0~12]*/",
			"[道場の少年][通常、矢倉囲いはこんな風に##金２枚、銀１枚で玉将を囲うんだ。##これは居飛車戦法での形だね。]",
			"/*09:AC[],[COMN_chr03_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋アイドル][この囲いは一度組み上がると結構堅くて、##特に正面（縦）からの攻撃に##強さを発揮するんですよ。]",
			"/*10:AC[],[COMN_chr04_act1],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[ラノベ作家][だから、矢倉囲いは##相手が攻めてくる側でのディフェンスに##適した囲いになりますね。]",
			"/*11:AC[],[COMN_chr01_act2],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[売店の店員][どっちも居飛車戦法だったり、##どっちも振り飛車戦法だったりした時に、##矢倉囲いはいいかもってことだよね。]",
			"/*12:AC[],[COMN_chr06_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[806,12~12]*/",
			"[アナスタシア][この居飛車戦法の矢倉囲いが、##振り飛車戦法ではどんな形になるかと##いいますと……]",
			"/*13:AC[],[COMN_chr07_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[804,0~37]*/",
			"[早乙女香][これが、自分が振り飛車戦法の場合の##矢倉囲いじゃ。居飛車戦法の矢倉囲いと##ちょうど反対の形じゃな。]",
			"/*14:AC[],[COMN_chr04_act2],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[804,37~37]*/",
			"[ラノベ作家][これは向かい飛車対三間飛車ですね。##面白い対局になりそうです！]",
			"/*15:AC[],[COMN_chr05_act2],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[矢倉囲い]*/",
			"/*00:@KIFU[804,37~37]*/",
			"[将棋実況者][今の先手後手の駒の動きを、将棋の戦法で##ご説明した“三間飛車”の駒の動きと##比べてみても、面白いかもしれませんよ。]",
			"/*16:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[美濃囲い]*/",
			"/*00:@KIFU[--,--]*/",
			"[将棋実況者][次は“美濃囲い（みのがこい）”を##ご紹介します。]",
			"/*17:AC[],[COMN_chr02_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[805,0~8]*/",
			"[道場の少年][美濃囲いは振り飛車戦法で使われる##代表的な囲いだね。]",
			"/*18:AC[],[COMN_chr03_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[美濃囲い]*/",
			"/*00:@KIFU[805,8~8]*/",
			"[将棋アイドル][美濃囲いは横からの攻めには強いですが、##縦からの攻めには弱いのが特徴です。##矢倉囲いと反対ですね。]",
			"/*19:AC[],[COMN_chr06_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[左美濃囲い]*/",
			"/*00:@KIFU[802,0~13]*/",
			"[アナスタシア][居飛車戦法版の美濃囲いとして##“左美濃囲い（ひだりみのがこい）”という##囲いもあります。]",
			"/*20:AC[],[COMN_chr04_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[美濃囲い]*/",
			"/*00:@KIFU[802,13~13]*/",
			"[ラノベ作家][横からの攻撃に強い美濃囲いと左美濃は、##相手が攻めてくる逆の側でのディフェンスに##適した囲いになります。]",
			"/*21:AC[],[COMN_chr05_act2],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[美濃囲い]*/",
			"/*00:@KIFU[802,13~13]*/",
			"[将棋実況者][美濃囲い、左美濃は、相手の攻撃に対して##柔軟に対応できる発展性がある囲いだと##いうことも、付け加えておきますね。]",
			"/*22:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[--,--]*/",
			"/*00:@TITLE[穴熊囲い]*/",
			"[将棋実況者][最後にご紹介するのは、数ある囲いの中でも##最強レベルの堅さをもつといわれている##“穴熊囲い（あなぐまがこい）”です。]",
			"/*23:AC[],[COMN_chr05_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[803,0~16]*/",
			"[将棋実況者][穴熊囲いは“穴熊”とも呼ばれ、##香車を１マス進めて空きを作り、そこに##玉将を入れ、周囲に金銀を並べます。]",
			"/*24:AC[],[COMN_chr07_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[穴熊囲い]*/",
			"/*00:@KIFU[803,16~16]*/",
			"[早乙女香][一般的に穴熊囲いといえば##振り飛車戦法で使用する##“振り飛車穴熊”のことを指すのじゃ。]",
			"/*25:AC[],[COMN_chr06_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[振り飛車穴熊]*/",
			"/*00:@KIFU[803,16~16]*/",
			"[アナスタシア][これが、振り飛車穴熊です。##居飛車穴熊では、少し囲い方が##変わってきます。]",
			"/*26:AC[],[COMN_chr01_act1],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[居飛車穴熊]*/",
			"/*00:@KIFU[801,0~12]*/",
			"[売店の店員][これが居飛車穴熊だよ。##角も囲いの仲間に加わったね。]",
			"/*27:AC[],[COMN_chr03_act3],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[穴熊囲い]*/",
			"/*00:@KIFU[801,12~12]*/",
			"[将棋アイドル][玉将を隅まで逃す穴熊囲いは、##最強レベルの囲いですけど、完成までに##手数がかかるのが最大の弱点ですね。]",
			"/*28:AC[],[COMN_chr04_act2],[0,350],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@KIFU[801,12~12]*/",
			"[ラノベ作家][横からの攻めに比べると、縦の攻めには##弱い囲いでもありますね。使うとすれば、##相手の攻めとは逆の穴熊です。]",
			"/*29:AC[],[COMN_chr02_act1],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[穴熊囲い]*/",
			"/*00:@KIFU[--,--]*/",
			"[道場の少年][相手が居飛車の場合は振り飛車穴熊、##相手が振り飛車の場合は居飛車穴熊で##囲うといいってことだよね。]",
			"/*30:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][他にも囲いの種類は沢山ありますよ。##玉将をしっかり囲って、棋力アップを##目指しましょう。]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty,
		},
		{
			"/*00:AC[BKIN],[----],BK[BG_schoolPlay],BGM[]*/",
			"/*01:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][基本ルールを覚えて、##対局できるようになったら、##勝ちたくなるのが人情ですよね。]",
			"/*02:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][とはいえ、いきなり相手の玉将を詰む手を##指すことはできません。それまでの流れを##作らなければならないのです。]",
			"/*03:AC[],[COMN_chr05_act1],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][というわけで、対局開始から終局までを##序盤、中盤、終盤の３つにわけて、##それぞれで何をするか考えましょう。]",
			"/*04:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[序盤]*/",
			"[将棋実況者][まずは序盤ですね。##対局開始から闇雲に駒を移動させても、##あまりいいことはありません。]",
			"/*05:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][序盤は、どうやって戦うかを考える段階。##どの駒で攻めるか、どの駒で守るかを決め、##戦闘態勢を整えることが重要でしょう。]",
			"/*06:AC[],[COMN_chr02_act5],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[道場の少年][すぐにでも相手陣地に攻め込みたいけど、##序盤にちゃんと玉将を囲う手を考えないと、##後から辛くなるんだよねー。]",
			"/*07:AC[],[COMN_chr06_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[序盤]*/",
			"[アナスタシア][相手の出方に合わせて、どれだけ上手く##準備を整えられるかが、序盤の鍵になると##私は思います。]",
			"/*08:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[中盤]*/",
			"[将棋実況者][どちらかが攻撃を仕掛けてきて、##駒のぶつかり合いが本格的になった頃が、##対局の中盤です。]",
			"/*09:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][中盤で重要になるのは##自分の駒の戦力アップと、自陣を守りつつ##相手の守りを崩すことでしょう。]",
			"/*10:AC[],[COMN_chr04_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[ラノベ作家][自分の駒の戦力アップは、##いかに相手の駒を上手く取るかや、##いかに成るかにかかっていますね。]",
			"/*11:AC[],[COMN_chr01_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[売店の店員][自分の駒を取られないで、##相手の駒を取るのが一番いいのは##わかってるんだけど、むずかしいです。]",
			"/*12:AC[],[COMN_chr02_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[道場の少年][次にいいのが、価値の小さい自分の駒で、##価値の大きい相手の駒を狙うことだよね。##能力の違いで、駒の価値も変わるんだ。]",
			"/*13:AC[],[COMN_chr03_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋アイドル][駒の価値は歩兵が最も小さく、次いで##香車・桂馬、銀将・金将、角行・飛車、##そして玉将という順に大きくなります。]",
			"/*14:AC[],[COMN_chr07_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[中盤]*/",
			"[早乙女香][歩兵を取られても飛車を取ることができれば##大きな駒得になるので、狙いたい手じゃな。##当然、逆は避けたい手じゃ。]",
			"/*15:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[終盤]*/",
			"[将棋実況者][攻防が進み、玉将付近での戦いになると、##対局も終盤です。##詰みまで残りわずかになります。]",
			"/*16:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][終盤で重要なのは、自分の玉をいかに守り、##相手の玉の逃げ道を塞ぐか、##ということでしょう。]",
			"/*17:AC[],[COMN_chr06_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[終盤]*/",
			"[アナスタシア][詰みを目指す時のコツは、##複数の駒の“利き（きき）”を連携させて、##玉に向かっていくことです。]",
			"/*18:AC[],[COMN_chr03_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[駒の利き]*/",
			"[将棋アイドル][“利き”とは、駒の移動範囲のことです。##例えば、歩兵の利きは前の１マス。##飛車の利きは前後左右の端までですね。]",
			"/*19:AC[],[COMN_chr02_act4],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[道場の少年][駒が動くと利きの場所も変わるから、##自分と相手の駒の利きをちゃんと把握して##対局を進めるのは大変なんだよね……。]",
			"/*20:AC[],[COMN_chr07_act1],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[駒の利き]*/",
			"[早乙女香][駒の利きを一目で理解できるようになる##コツは……、たくさん対局することじゃな。##慣れればわかるようになるぞ。]",
			"/*21:AC[],[COMN_chr05_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"/*00:@TITLE[--]*/",
			"[将棋実況者][そうですね。将棋上達の秘訣は、楽しんで##たくさん対局すること。##つまり、将棋を好きになることです。]",
			"/*22:AC[],[COMN_chr08_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[香川愛生][何やら今、将棋を心から愛する者である##この私、香川愛生のことを呼ぶ声が##聞こえたような気がしましたが？]",
			"/*23:AC[],[COMN_chr01_act2],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[売店の店員][誰も呼んでないよ。]",
			"/*24:AC[],[COMN_chr08_act6],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[香川愛生][そうですか！##ではまた、本気で私と対局したくなった時に##お会いしましょう！]",
			"/*25:AC[],[COMN_chr05_act3],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][え、えーっと……。そういうわけで、##これからは皆さんとの対局を通して##将棋を学んでいきましょう。]",
			"/*26:AC[],[COMN_chr05_act6],[0,0],[--,--],[--,--],[--,--],[--,--],BK[],BGM[]*/",
			"[将棋実況者][それでは皆さん。##これからも、たくさん将棋を遊んで、##どんどん強くなっちゃいましょう！]",
			"/*NEXT[GAME]*/",
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
			string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
		},

	};


	public GameObject extBtn;
	public GameObject prevBtn;
	public GameObject nextBtn;
	/// <summary>
	/// Portrait texture filled by SetCharacter. It is hidden when an AC directive gives a portrait
	/// field of one to four characters, such as "----".
	/// </summary>
	public GameObject characterTexture;
	/// <summary>
	/// Speaker name panel. ReadCommand writes the name into its second child's UILabel, and
	/// RestoreCommand writes it into the child named ChNameWin_text, so both must be the same
	/// label.
	/// </summary>
	public GameObject characterName;
	public GameObject qTitleWin;
	/// <summary>
	/// Message window. Each AC directive moves it to that line's offset, and DrawRoomWnd shows it
	/// only while talk is on and no replay runs.
	/// </summary>
	public GameObject crMsgWnd;
	/// <summary>
	/// Label that the typewriter coroutine fills one character at a time.
	/// </summary>
	public GameObject msgText;
	/// <summary>
	/// Cursor shown once a talk line is fully typed. ReadCommand hides it again at every command.
	/// </summary>
	public GameObject cursor;
	/// <summary>
	/// Cleared by OnCreate and set on the next OnShowWindow; later shows return before reaching it.
	/// </summary>
	private bool m_bFirstInited = false;
	int g_nGameMode = -1;
	public GameObject bg;
	/// <summary>
	/// Gate for Update's key handling. OnInitWindow turns it on and MyDestroy turns it off.
	/// </summary>
	public bool isEnableKey;

	/// <summary>
	/// Set by MyDestroy and cleared by OnCreate and OnShowWindow. While it is set, MessageProc
	/// returns at once, which cuts off the recursive chain of command reads and any replay that
	/// finishes after the lesson ended.
	/// </summary>
	private bool m_bExit;
	/// <summary>
	/// Display flags set by the script commands. DrawRoomWnd applies only the talk, title and
	/// cursor flags to widgets; the others record what the last command asked for.
	/// </summary>
	private bool m_bDrawBg;
	private bool m_bDrawBoard;
	private bool m_bDrawTitle;
	private bool m_bDrawTalk;
	private bool m_bDrawCursor;
	private bool m_bDrawMasu;
	/// <summary>
	/// True while OnTimer_AutoPlay is replaying a record range. In that state Next jumps to the end
	/// of the range, and Prev stops the replay before going back.
	/// </summary>
	private bool m_bAutoPlay;
	/// <summary>
	/// While set, OnCommand ignores every button and key. StartTimer sets it for the fade ids and
	/// EndTimer clears it.
	/// </summary>
	private bool m_bAutoBlack;
	/// <summary>
	/// True while OnTimer_Talk is typing. In that state Next completes the line instead of
	/// advancing, and Prev stops the typing first.
	/// </summary>
	private bool m_bAutoTalk;

	/// <summary>
	/// Text of the exit confirmation that OnCommand shows under message id 1000.
	/// </summary>
	string g_szConfirmExit = "解説を終了して、項目選択画面に戻ります。\nよろしいですか？";

	/// <summary>
	/// Index of the current command in the lesson row. It stays on a talk line while that line is
	/// shown, and moves on only through Next, a finished replay or a directive chaining onward.
	/// </summary>
	private int m_nRoomCmd;
	/// <summary>
	/// OnTimer_Talk grows m_nTalkCur toward m_nTalkLen. Setting them equal, as Next and
	/// RestoreCommand do, marks the line as fully shown.
	/// </summary>
	private int m_nTalkLen;
	private int m_nTalkCur;
	private int m_nBlackAlpha;
	private int m_nKifuStart;
	private int m_nKifuEnd;
	private int m_nKifuCur;
	/// <summary>
	/// Message window offset parsed from the third bracket of an AC directive. A "--" field parses
	/// as 0.
	/// </summary>
	private int m_nPosX;
	private int m_nPosY;
	/// <summary>
	/// Number of valid entries in m_byRoadPos. SetMasu resets it to 0 before it fills the list.
	/// </summary>
	private int m_nRoadCnt;
	int[] m_nCmdNum = new int[MAX_CMD];                   // メッセージ送りの特殊処理
	
	private string m_szTitle = string.Empty;
	private string m_szName = string.Empty;
	private string m_szTalk = string.Empty;
	private string characterTextureName;
	int POS_DAI = 0xff;
	int POS_GOMIBAKO = 0xee;

	/// <summary>
	/// Square codes to mark, filled by SetMasu and drawn by DrawMovablePos. Each code packs two
	/// coordinates from 1 to 9 into its high and low nibble. There are 80 slots, so one pattern can
	/// mark at most 80 squares.
	/// </summary>
	public int[] m_byRoadPos = new int[80];

	public int tmpKifuFileName;
	/// <summary>
	/// Number of the record last passed to LoadKifu. It is assigned before the load call, so it
	/// changes even when the load does not return 1.
	/// </summary>
	public int nowKifuFileName;
	/// <summary>
	/// Board and the two piece stands as returned by DoSS_GetBoard. SetMasu passes them back
	/// unchanged to DoSS_CheckMoveable.
	/// </summary>
	private int[] nBoard;
	private int[] nUpDai;
	private int[] nDownDai;
	/// <summary>
	/// Piece found on square 85 for the CENTER pattern. SetMasu sets it to 0 for every other
	/// pattern.
	/// </summary>
	private int nKoma;
	private Vector2 pos = default(Vector2);

	//--------------------------------------
	public static CR_Root Instance;
	//--------------------------------------
	void Awake()
	{
		// Publishes this component as the shared Instance.
		Instance = this;
		// The panel is made fully opaque, but the object starts inactive, so nothing shows until
		// it is activated. MyDestroy later hides the screen by setting the parent panel's alpha to
		// 0.
		gameObject.GetComponent<UIPanel>().alpha = 1;
		gameObject.SetActive(false);
	}

	void Start()
	{
	}


	/// <summary>
	/// Resets the session flags and clears the message text. DoSetRoomFlag(1) here pairs with
	/// DoSetRoomFlag(0) in MyDestroy, so the engine's room flag is set for exactly the span of a
	/// lesson.
	/// </summary>
	void OnCreate()
	{
		m_bExit = false;
		m_bFirstInited = false;

		m_bDrawBg = false;
		m_bDrawBoard = false;
		m_bDrawTitle = false;
		m_bDrawTalk = false;
		m_bDrawCursor = false;
		m_bDrawMasu = false;

		m_bAutoBlack = false;
		m_bAutoPlay = false;
		m_bAutoTalk = false;

		msgText.GetComponent<UILabel>().text = string.Empty;
		GameExtern.ShogiDXLib.DoSetRoomFlag(1);
	}
	// 将棋会話ウィンドウの初期化
	//-------------------
	public void OnInitWindow()
	{
		// Prepares a lesson. The order matters: the board is reset and OnCreate clears the flags
		// before RestoreCommand rebuilds the state from the saved index and executes the command
		// at it.
		isEnableKey = true;
		//背景
		GameRes.g_GameRes.boardBG.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_bg_1") as Texture;
		
		GameRes.g_GameRes.HideCursor();
		
		// The board is cleared here so that a record restored by RestoreCommand starts from an
		// empty board.
		Game.GameEngine.ResetMainBoard();
		// ウインドウ初期化
		OnCreate();
		// Replay BGM starts once for the whole lesson.
		SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_REPLAY);
		g_nGameMode = -1;
		
		// 表裏押下ボタンの描画
		Game.GameEngine.UpdateBoardOption();
		
		
		// Resume index for the current room from user data. After a lesson reaches NEXT, MyDestroy
		// stores 1, so the next visit restores command 0, the background opener, silently and then
		// executes command 1.
		m_nRoomCmd = Global.g_userInfo.GetRoomCmd(SchoolMenuWnd.g_nRoom);
		// RestoreCommand both restores the state before m_nRoomCmd and executes the command at it,
		// so no separate ReadCommand call is needed.
		RestoreCommand();
		
		// 将棋盤強制描画
		UpdateBoard();
	}
	//-------------------------------
	public void OnShowWindow(bool bShowHide = false)
	{
		// Cleared on every show, so MessageProc accepts commands again after an earlier MyDestroy.
		m_bExit = false;
		// 前回のウィンドウ情報を保存する
		Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_ROOM);
		
		GameRes.g_GameRes.controlButton_Root.SetActive(true);
		ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.ROOM);
		
		// Everything above runs on every show; only the first-init flag is one-shot.
		if (m_bFirstInited)
		{
			return;
		}
		
		// ウィンドウの初期状態
		m_bFirstInited = true;
	}

	private void DrawRoomWnd()
	{
		// The message window and name panel are hidden during a record replay even when
		// m_bDrawTalk is set. They come back once EndTimer or the end of the replay clears
		// m_bAutoPlay and this runs again.
		if(m_bDrawTalk && !m_bAutoPlay)
		{
			//會話框
			crMsgWnd.SetActive(true);
			characterName.SetActive(true);
		}
		else
		{
			crMsgWnd.SetActive(false);
			characterName.SetActive(false);
		}
		//標題欄
		qTitleWin.SetActive(m_bDrawTitle);
		//光標
		cursor.SetActive(m_bDrawCursor);
	}

	private void ReadCommand()
	{
		int i,j,k;
		
		// SchoolMenuWnd.g_nRoom picks the lesson row and must stay within the rows of g_szCommand.
		string szSetCommand = g_szCommand[SchoolMenuWnd.g_nRoom, m_nRoomCmd];
		
		// Reset here and set to 1 below only for numbered AC lines, the same value RestoreCommand
		// computes for earlier commands.
		m_nCmdNum[m_nRoomCmd] = 0;
		
		// The cursor is hidden at every command. OnTimer_Talk or Next shows it again when a line
		// completes.
		m_bDrawCursor = false;
		cursor.SetActive(m_bDrawCursor);
		
		string chStr;
		string szLocalStrTemp = strstr_(szSetCommand, "/*");
		if(string.IsNullOrEmpty(szLocalStrTemp))
		{
			// The speaker name lies between the leading "[" and the first "]". For "[将棋実況者][...]",
			// j becomes 1 and k is the index of the first "]", which is 6, so i is 5, the length
			// of the name.
			szLocalStrTemp = strstr_(szSetCommand, "[");
			j = szSetCommand.IndexOf(szLocalStrTemp);
			j = j+1;//strlen("[");
			szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
			k = szSetCommand.IndexOf(szLocalStrTemp);
			i = k - j;
			
			// 人物名
			m_szName = szSetCommand.Substring(j, i);
			characterName.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = m_szName;
			
			// szLocalStrTemp now starts with "][", and j is 1 because a talk line begins with "[".
			// Substring(j+1) therefore skips exactly those two characters, and the text runs up to
			// the next "]", so talk text must not contain "]".
			int indexTalk = szLocalStrTemp.Substring(j+1).IndexOf("]");
			m_szTalk = szLocalStrTemp.Substring(j+1).Substring(0, indexTalk);
			// "##" becomes a newline before the length is taken, so the typewriter counts each
			// break as one character.
			m_szTalk = m_szTalk.Replace("##","\n");
			// 会話
			m_nTalkLen = m_szTalk.Length;
			m_nTalkCur = 0;
			
			// Turns the talk window back on after an AC directive hid it while moving the window.
			m_bDrawTalk = true;
			
			// StartTimer(1) is TM_TALK: one character every 20 ms. m_nRoomCmd is not advanced
			// here; Next does that when the player moves on.
			StartTimer(1);
		}
		else
		{
			// Any directive containing "AC" is treated as a character line. It is tested before
			// TITLE, KIFU and MASU, so those directives must never contain "AC".
			szLocalStrTemp = strstr_(szSetCommand, "AC");
			if(!string.IsNullOrEmpty(szLocalStrTemp))
			{
				if(string.IsNullOrEmpty(strstr_(szSetCommand, "/*00:AC")))
				{
					m_nCmdNum[m_nRoomCmd] = 1;
				}
				
				// 人物画像
				int nKind = 0;
				// nKind is 1 for BKIN, 2 for BKOUT and 0 otherwise. BKOUT is tested second, so it
				// wins if both appear. Only kind 0 reads the window offset below.
				szLocalStrTemp = strstr_(szSetCommand, "BKIN");
				if (!string.IsNullOrEmpty(szLocalStrTemp))
				{
					nKind = 1;
				}
				szLocalStrTemp = strstr_(szSetCommand, "BKOUT");
				if (!string.IsNullOrEmpty(szLocalStrTemp))
				{
					nKind = 2;
				}
				
				szLocalStrTemp = strstr_(szSetCommand, "],[");
				j = szSetCommand.IndexOf(szLocalStrTemp);
				j += 3;//strlen("],[");
				szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
				k = szSetCommand.IndexOf(szLocalStrTemp);
				i = k - j;
				chStr = szSetCommand.Substring(j, i);
				// A comma in the portrait field splits it into two names, and each name is passed
				// to SetCharacter.
				szLocalStrTemp = strstr_(chStr, ",");
				if(!string.IsNullOrEmpty(szLocalStrTemp))
				{
					szLocalStrTemp = strstr_(szSetCommand.Substring(j), ",");
					k = szSetCommand.IndexOf(szLocalStrTemp);
					i = k - j;
					chStr = szSetCommand.Substring(j, i);
					
					//キャラクター画像1
					SetCharacter(chStr, 1);
					
					j = k + 1;//strlen(",");
					szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
					k = szSetCommand.IndexOf(szLocalStrTemp);
					i = k - j;
					chStr = szSetCommand.Substring(j, i);
					
					//キャラクター画像2
					SetCharacter(chStr, 2);
				}
				else
				{
					// An empty field leaves the portrait as it is. A field of one to four
					// characters, like "----" in the opener, hides it. Anything longer is loaded
					// as a texture name.
					if (i > 0)
					{
						if (i > 4)
						{
							//キャラクター画像0
							SetCharacter(chStr, 0);
						}
						else
						{
							//キャラクター画像1
							SetCharacter(null, 1);
						}
					}
				}
				
				// 会話枠移動座標
				m_nPosX = 0;
				// The offset defaults to 0,0 and is parsed only for kind 0, so BKIN and BKOUT
				// lines move the window to 0,0.
				m_nPosY = 0;
				if (nKind == 0)
				{
					// k still points at the "]" that closes the portrait field, so the next "],["
					// opens the offset bracket. For example, "[0,-350]" gives the X text "0" and
					// the Y text "-350".
					szLocalStrTemp = strstr_(szSetCommand.Substring(k), "],[");
					j = szSetCommand.IndexOf(szLocalStrTemp);
					j +=3;// strlen("],[");
					szLocalStrTemp = strstr_(szSetCommand.Substring(j), ",");
					k = j + szSetCommand.Substring(j).IndexOf(",");
					i = k - j;
					chStr = szSetCommand.Substring(j, i);
					m_nPosX = GetNum(chStr, i);
					szLocalStrTemp = strstr_(chStr, ",");
					j = k + 1;//strlen(",");
					szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
					k = j + szSetCommand.Substring(j).IndexOf("]");
					i = k - j;
					chStr = szSetCommand.Substring(j, i);
					// A leading "-" is stripped and the value negated, so "-350" gives -350. "--"
					// strips to "-", which does not parse, so GetNum returns 0 and the offset is
					// 0. The Y field must not be empty, because its first character is read.
					if (chStr[0] == '-')
					{
						m_nPosY = -GetNum(chStr.Substring(1), i-1);
					}
					else
					{
						m_nPosY = GetNum(chStr, i);
					}
				}
				
				// If the window has to move, the talk flag is dropped, so DrawRoomWnd keeps the
				// window hidden at its new place until the next talk line turns it back on.
				if (crMsgWnd.transform.localPosition.x != m_nPosX || crMsgWnd.transform.localPosition.y != m_nPosY)
				{
					m_bDrawTalk = false;
				}
				crMsgWnd.transform.localPosition = new Vector3(m_nPosX, m_nPosY,0);
				
				// The old text is cleared, so the previous speaker's words do not show before the
				// next line starts typing.
				msgText.GetComponent<UILabel>().text = string.Empty;
				
				
				// 背景描画
				szLocalStrTemp = strstr_(szSetCommand, "BK[");
				// The length of the BK field decides the background flag. Five characters turn it
				// off, more turn it on, and fewer, such as the empty "BK[]", leave it as it was.
				// "BG_schoolPlay" has 13 characters, so the opener turns it on.
				j = szSetCommand.IndexOf(szLocalStrTemp);
				j += 3;//strlen("BK[");
				szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
				k = szSetCommand.IndexOf(szLocalStrTemp);
				i = k - j;
				if (i == 5)
				{
					m_bDrawBg = false;
				}
				else if (i > 5)
				{
					m_bDrawBg = true;
				}
				
				// BGM
				szLocalStrTemp = strstr_(szSetCommand, "BGM[");
				j = szSetCommand.IndexOf(szLocalStrTemp);
				j += 4;//strlen("BGM[");
				szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
				k = szSetCommand.IndexOf(szLocalStrTemp);
				i = k - j;
				// All three kinds advance the same way. MessageProc re-enters ReadCommand for the
				// next line, so this call returns only after the whole chain below it has stopped.
				if (nKind == 1)
				{
					m_nRoomCmd++;
					MessageProc((int)WM.WM_ROOM_COMMAND);
				}
				else if (nKind == 2)
				{
					m_nRoomCmd++;
					MessageProc((int)WM.WM_ROOM_COMMAND);
				}
				else if (nKind == 0)
				{
					m_nRoomCmd++;
					MessageProc((int)WM.WM_ROOM_COMMAND);
				}
				// Returning here keeps this level from falling into the TITLE, KIFU and MASU
				// checks after the recursive call.
				return;
			}
			
			szLocalStrTemp = strstr_(szSetCommand, "TITLE");
			if(!string.IsNullOrEmpty(szLocalStrTemp))
			{
				j = szSetCommand.IndexOf(szLocalStrTemp);
				// j is the index of "TITLE", and adding 6 skips "TITLE[". A title containing "--"
				// anywhere hides the title window and clears its label.
				j+=6;//strlen("TITLE[");
				szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
				k = szSetCommand.IndexOf(szLocalStrTemp);
				i = k - j;
				
				m_szTitle = szSetCommand.Substring(j, i);
				
				if(!string.IsNullOrEmpty(strstr_(m_szTitle, "--")))
				{
					m_bDrawTitle = false;
					qTitleWin.SetActive(m_bDrawTitle);
					qTitleWin.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					m_bDrawTitle = true;
					qTitleWin.SetActive(m_bDrawTitle);
					qTitleWin.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = m_szTitle;
				}
				
				// 次の会話へ
				m_nRoomCmd++;
				MessageProc((int)WM.WM_ROOM_COMMAND);
				return;
			}
			
			// For example, "@KIFU[202,6~9]" loads record 202, replays it to move 6, then plays
			// moves up to 9. A "--" file field clears the board instead.
			szLocalStrTemp = strstr_(szSetCommand, "KIFU");
			if(!string.IsNullOrEmpty(szLocalStrTemp))
			{
				j = szSetCommand.IndexOf(szLocalStrTemp);
				// Adding 5 skips "KIFU[".
				j += 5;
				szLocalStrTemp = strstr_(szSetCommand.Substring(j), ",");
				k = szSetCommand.IndexOf(szLocalStrTemp);
				i = k - j;
				chStr = szSetCommand.Substring(j, i);

				if (! string.IsNullOrEmpty(strstr_(chStr, "--")))
				{
					m_bDrawBoard = false;
					Game.GameEngine.ResetMainBoard();
				}
				else
				{
					// 棋譜読込みしてリプレイ開始
					LoadKifu(chStr, i);
					
					j = k + 1;//strlen(",");
					szLocalStrTemp = strstr_(szSetCommand.Substring(j), "~");
					k = szSetCommand.IndexOf(szLocalStrTemp);
					i = k - j;
					chStr = szSetCommand.Substring(j, i);
					m_nKifuStart = GetNum(chStr, i);
					
					j = k + 1;//strlen("~");
					szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
					k = szSetCommand.IndexOf(szLocalStrTemp);
					i = k - j;
					chStr = szSetCommand.Substring(j, i);
					m_nKifuEnd = GetNum(chStr, i);
					
					// A live directive starts the board at the range start. RestoreCommand uses
					// the range end instead, because it rebuilds the state after the replay.
					m_nKifuCur = m_nKifuStart;
					SetKifuPos(m_nKifuCur);
					
					m_bDrawBoard = true;
					
					Game.GameEngine.DrawMainBoard();
					// 再生
					if (m_nKifuEnd > m_nKifuStart)
					{
						StartTimer(0);
						return;
					}
				}
				// Reached for "--" and for a single-position range.
				m_nRoomCmd++;
				MessageProc((int)WM.WM_ROOM_COMMAND);
				return;
			}
			szLocalStrTemp = strstr_(szSetCommand, "MASU");
			if(!string.IsNullOrEmpty(szLocalStrTemp))
			{
				j = szSetCommand.IndexOf(szLocalStrTemp);
				j += 5;//strlen("MASU[");
				szLocalStrTemp = strstr_(szSetCommand.Substring(j), "]");
				k = szSetCommand.IndexOf(szLocalStrTemp);
				i = k - j;
				m_bDrawMasu = true;
				// The pattern is picked by the length of the bracket text: "CENTER" is 6, "EMPTY"
				// is 5, "EXCEPTION_1" is 11, and each further "1" adds one. Any other length sets
				// m_bDrawMasu without changing the marks.
				switch (i)
				{
				case 6:  // CENTER
					SetMasu(MASU.MASU_CENTER);
					break;
				case 5:  // 空
					SetMasu(MASU.MASU_EMPTY);
					break;
				case 11: // EXCEPTION_1
					SetMasu(MASU.MASU_01);
					break;
				case 12: // EXCEPTION_11
					SetMasu(MASU.MASU_02);
					break;
				case 13: // EXCEPTION_111
					SetMasu(MASU.MASU_03);
					break;
				case 14: // EXCEPTION_1111
					SetMasu(MASU.MASU_04);
					break;
				}
				m_nRoomCmd++;
				MessageProc((int)WM.WM_ROOM_COMMAND);
				return;
			}
			szLocalStrTemp = strstr_(szSetCommand, "NEXT");
			if(!string.IsNullOrEmpty(szLocalStrTemp))
			{
				// NEXT ends the lesson. Only room 0 sets a completion flag and saves system data
				// here. MyDestroy sets m_bExit, so the callers up the recursive chain read nothing
				// more.
				if (SchoolMenuWnd.g_nRoom == 0)
				{
					Global.g_userInfo.SetRoom1Flag();
					ShogiSaveData.g_shogiSaveData.SaveSysData();
				}
				MyDestroy();
				return;
			}
		}
	}

	// SetCharacter
	private void SetCharacter(string chaName, int nKind)
	{
		// Loads the named texture from Resources under UI/COMMON and shows the portrait. A null or
		// empty name hides it.
		if(!string.IsNullOrEmpty(chaName))
		{			
			characterTexture.SetActive(true);
			characterTexture.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + chaName) as Texture;
		}
		else
		{
			characterTexture.SetActive(false);
		}
	}
	// GetNum
	private int GetNum(string chNum, int nLen)
	{
		// Parses with int.TryParse, so a leading sign is accepted, and nLen is not consulted. Text
		// that does not parse, such as "--", gives 0.
		int nNum = 0;
		
		if(int.TryParse(chNum, out nNum))
		{
			return nNum;
		}
		return 0;
	}
	
	/// <summary>
	/// Works like C strstr: returns the tail of str from the first match of findStr, or null if
	/// there is none. str must not be null. Callers turn a tail back into a position with
	/// IndexOf(tail), which finds the tail where it was cut.
	/// </summary>
	public string strstr_(string str, string findStr)
	{
		if(str.IndexOf(findStr) == -1)
		{
			return null;
		}
		else
		{
			
			return str.Substring(str.IndexOf(findStr));
		}
	}
	
	// RestoreCommand
	public void RestoreCommand()
	{
		// Rebuilds the screen as it stood just before command m_nRoomCmd, with no animation, and
		// then executes that command. Each kind of command overwrites only its own state, so only
		// the last talk line, opener, record, AC line, title and highlight before m_nRoomCmd
		// matter.
		string chStr = string.Empty;
		string chStr2 = string.Empty;
		// Each counter holds the index of the last command of its kind before m_nRoomCmd, or -1 if
		// there is none.
		int cntAcChaBkChg = -1;
		int cntAcNewLine = -1;
		int cntAcNor = -1;
		int cntTitle = -1;
		int cntMasu = -1;
		int cntNomal = -1;
		
		// Starts from a blank board and default flags, so state from the position being left does
		// not carry over.
		m_bDrawBg = false;
		m_bDrawBoard = false;
		Game.GameEngine.ResetMainBoard();
		// 論理盤描画
		m_bDrawTitle = false;
		qTitleWin.SetActive(m_bDrawTitle);
		m_bDrawTalk = true;
		m_bDrawMasu = false;
		
		m_bAutoBlack = false;
		m_bAutoPlay = false;
		m_bAutoTalk = false;
		
		// 現在行まで設定内容走査
		for (int cntCmd = 0; cntCmd < m_nRoomCmd; cntCmd++)
		{
			// The order of the tests matters: "AC[BK" is checked before "AC[]", so the opener
			// counts as a background line, and a line is classed by its first match only.
			chStr = g_szCommand[SchoolMenuWnd.g_nRoom, cntCmd];
			// m_nCmdNum is rebuilt here with the same rule ReadCommand uses.
			m_nCmdNum[cntCmd] = 0;
			if (!chStr.Contains("/*"))
			{
				// NORMAL
				cntNomal = cntCmd;
			}
			else if (chStr.Contains("AC[BK"))
			{
				cntAcChaBkChg = cntCmd;
			}
			else if (chStr.Contains("KIFU"))
			{
				cntAcNewLine = cntCmd;
			}
			else if (chStr.Contains("AC[]"))
			{
				cntAcNor = cntCmd;
				if (!chStr.Contains("/*00:AC"))
				{
					m_nCmdNum[cntCmd] = 1;
				}
			}
			else if (chStr.Contains("TITLE"))
			{
				cntTitle = cntCmd;
			}
			else if (chStr.Contains("MASU"))
			{
				cntMasu = cntCmd;
			}
		}
		// The current command's own kind is dropped because the MessageProc call at the end
		// executes it. For example, when m_nRoomCmd sits on a talk line, the earlier talk line is
		// not restored first.
		chStr = g_szCommand[SchoolMenuWnd.g_nRoom, m_nRoomCmd];
		if (!chStr.Contains("/*"))
		{
			cntNomal = -1;
		}
		else if (chStr.Contains("AC[BK"))
		{
			cntAcChaBkChg = -1;
		}
		else if (chStr.Contains("KIFU"))
		{
			cntAcNewLine = -1;
		}
		else if (chStr.Contains("AC[]"))
		{
			cntAcNor = -1;
		}
		else if (chStr.Contains("TITLE"))
		{
			cntTitle = -1;
		}
		else if (chStr.Contains("MASU"))
		{
			cntMasu = -1;
		}
		
		// NOMALコマンドは常に最終実行
		int j, k, i;
		string szLocalStrTemp;
		// The last talk line is shown in full, with no typing.
		if (cntNomal >= 0)
		{
			chStr = g_szCommand[SchoolMenuWnd.g_nRoom, cntNomal];
			szLocalStrTemp = strstr_(chStr, "[");
			j = chStr.IndexOf(szLocalStrTemp);
			j++;//strlen("[");
			szLocalStrTemp = strstr_(chStr.Substring(j), "]");
			k = chStr.IndexOf(szLocalStrTemp);
			i = k - j;
			// 人物名
			m_szName = chStr.Substring(j, i);
			
			characterName.transform.Find("ChNameWin_text").GetComponent<UILabel>().text = m_szName;
			
			// k is the first "]", so k + 2 skips "][" to the start of the text.
			j = k + 2; // strlen("][");
			szLocalStrTemp = strstr_(chStr.Substring(j), "]");
			k = chStr.IndexOf(szLocalStrTemp);
			i = k - j;
			
			//会話
			m_szTalk = chStr.Substring(j, i);
			m_szTalk = m_szTalk.Replace("##", "\n");
			
			m_bDrawTalk = true;
			
			// Setting the cursor equal to the length marks the restored line as complete.
			m_nTalkLen = m_szTalk.Length;
			m_nTalkCur = m_nTalkLen;
			
			msgText.GetComponent<UILabel>().text =m_szTalk;
		}
		// Background flag from the last opener line.
		if (cntAcChaBkChg >= 0)
		{
			chStr = g_szCommand[SchoolMenuWnd.g_nRoom, cntAcChaBkChg];
			szLocalStrTemp = strstr_(chStr, "BK[");
			j = chStr.IndexOf(szLocalStrTemp);
			j += 3;// strlen("BK[");
			szLocalStrTemp = strstr_(chStr.Substring(j), "]");
			k = chStr.IndexOf(szLocalStrTemp);
			i = k - j;
			// 背景描画
			if (i == 5)
			{
				m_bDrawBg = false;
			}
			else if (i > 5)
			{
				m_bDrawBg = true;
			}
		}
		// Portrait and window offset from the last numbered AC line, parsed as in ReadCommand.
		// Here the offset is always parsed, because only "AC[]" lines are counted in this slot.
		if (cntAcNor >= 0)
		{
			// 人物画像
			chStr = g_szCommand[SchoolMenuWnd.g_nRoom, cntAcNor];
			szLocalStrTemp = strstr_(chStr, "],[");
			j = chStr.IndexOf(szLocalStrTemp);
			j += 3;//strlen("],[");
			szLocalStrTemp = strstr_(chStr.Substring(j), "]");
			k = chStr.IndexOf(szLocalStrTemp);
			i = k - j;
			chStr2 = chStr.Substring(j, i);
			szLocalStrTemp = strstr_(chStr2, ",");
			if(!string.IsNullOrEmpty(szLocalStrTemp))
			{
				szLocalStrTemp = strstr_(chStr.Substring(j), ",");
				k = chStr.IndexOf(szLocalStrTemp);
				i = k - j;
				chStr2 = chStr.Substring(j, i);
				
				//キャラクター画像1
				SetCharacter(chStr2, 1);
				
				j = k + 1;//strlen(",");
				szLocalStrTemp = strstr_(chStr.Substring(j), "]");
				k = chStr.IndexOf(szLocalStrTemp);
				i = k - j;
				chStr2 = chStr.Substring(j, i);
				
				//キャラクター画像2
				SetCharacter(chStr2, 2);
			}
			else
			{
				if (i > 0)
				{
					if (i > 4)
					{
						//キャラクター画像0
						SetCharacter(chStr2, 0);
					}
					else
					{
						//キャラクター画像1
						SetCharacter(null, 1);
					}
				}
			}
			
			// 会話枠移動座標
			m_nPosX = 0;
			m_nPosY = 0;
			szLocalStrTemp = strstr_(chStr.Substring(k), "],[");
			j = chStr.IndexOf(szLocalStrTemp);
			j += 3;//strlen("],[");
			szLocalStrTemp = strstr_(chStr.Substring(j), ",");
			k = j + chStr.Substring(j).IndexOf(",");
			i = k - j;
			chStr2 = chStr.Substring(j, i);
			m_nPosX = GetNum(chStr2, i);
			szLocalStrTemp = strstr_(chStr2, ",");
			j = k + 1;//strlen(",");
			szLocalStrTemp = strstr_(chStr.Substring(j), "]");
			k = j + chStr.Substring(j).IndexOf("]");
			i = k - j;
			chStr2 = chStr.Substring(j, i);
			if (chStr2[0] == '-')
			{
				m_nPosY = -GetNum(chStr2.Substring(1), i-1);
			}
			else
			{
				m_nPosY = GetNum(chStr2, i);
			}
			
			// This runs after the talk restore, so it can still hide the window. The command
			// executed at the end turns it back on if that command is a talk line.
			if (crMsgWnd.transform.localPosition.x != m_nPosX || crMsgWnd.transform.localPosition.y != m_nPosY)
			{
				m_bDrawTalk = false;
			}
			
			crMsgWnd.transform.localPosition = new Vector3(m_nPosX, m_nPosY,0);
		}
		// Last title, shown or hidden by the same "--" rule as ReadCommand.
		if (cntTitle >= 0)
		{
			chStr = g_szCommand[SchoolMenuWnd.g_nRoom, cntTitle];
			szLocalStrTemp = strstr_(chStr, "TITLE");
			j = chStr.IndexOf(szLocalStrTemp);
			j += 6;//strlen("TITLE[");
			szLocalStrTemp = strstr_(chStr.Substring(j), "]");
			k = chStr.IndexOf(szLocalStrTemp);
			i = k - j;
			
			m_szTitle = chStr.Substring(j, i);
			
			if(!string.IsNullOrEmpty(strstr_(m_szTitle, "--")))
			{
				m_bDrawTitle = false;
				qTitleWin.SetActive(m_bDrawTitle);
				qTitleWin.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				m_bDrawTitle = true;
				qTitleWin.SetActive(m_bDrawTitle);
				qTitleWin.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = m_szTitle;
			}
		}
		// The last record is loaded and set straight to the end of its range with no replay, so
		// the board matches how a finished replay left it.
		if (cntAcNewLine >= 0)
		{
			chStr = g_szCommand[SchoolMenuWnd.g_nRoom, cntAcNewLine];
			szLocalStrTemp = strstr_(chStr, "KIFU");
			j = chStr.IndexOf(szLocalStrTemp);
			j += 5;
			szLocalStrTemp = strstr_(chStr.Substring(j), ",");
			k = chStr.IndexOf(szLocalStrTemp);
			i = k - j;
			chStr2 = chStr.Substring(j, i);

			if (! string.IsNullOrEmpty(strstr_(chStr2, "--")))
			{
				m_bDrawBoard = false;
				Game.GameEngine.ResetMainBoard();
			}
			else
			{
				LoadKifu(chStr2, i);
				
				j = k + 1;//strlen(",");
				szLocalStrTemp = strstr_(chStr.Substring(j), "~");
				k = chStr.IndexOf(szLocalStrTemp);
				i = k - j;
				chStr2 = chStr.Substring(j, i);
				m_nKifuStart = GetNum(chStr2, i);
				
				j = k + 1;//strlen("~");
				szLocalStrTemp = strstr_(chStr.Substring(j), "]");
				k = chStr.IndexOf(szLocalStrTemp);
				i = k - j;
				chStr2 = chStr.Substring(j, i);
				m_nKifuEnd = GetNum(chStr2, i);
				
				m_nKifuCur = m_nKifuEnd;
				SetKifuPos(m_nKifuCur);
				
				m_bDrawBoard = true;
				
				Game.GameEngine.DrawMainBoard();
			}
		}
		// Last highlight, chosen by the same length rule as ReadCommand. It runs after the record
		// restore, so the marks are drawn on the restored board.
		if (cntMasu >= 0)
		{
			chStr = g_szCommand[SchoolMenuWnd.g_nRoom, cntMasu];
			szLocalStrTemp = strstr_(chStr, "MASU");
			j = chStr.IndexOf(szLocalStrTemp);
			j += 5;//strlen("MASU[");
			szLocalStrTemp = strstr_(chStr.Substring(j), "]");
			k = chStr.IndexOf(szLocalStrTemp);
			i = k - j;
			m_bDrawMasu = true;
			switch (i)
			{
			case 6:  // CENTER
				SetMasu(MASU.MASU_CENTER);
				break;
			case 5:  // 空
				SetMasu(MASU.MASU_EMPTY);
				break;
			case 11: // EXCEPTION_1
				SetMasu(MASU.MASU_01);
				break;
			case 12: // EXCEPTION_11
				SetMasu(MASU.MASU_02);
				break;
			case 13: // EXCEPTION_111
				SetMasu(MASU.MASU_03);
				break;
			case 14: // EXCEPTION_1111
				SetMasu(MASU.MASU_04);
				break;
			}
		}
		// Executes the command at m_nRoomCmd itself; a talk line is typed out again.
		MessageProc((int)WM.WM_ROOM_COMMAND);
	}

	// LoadKifu
	private void LoadKifu(string chKifuName, int nLen)
	{
		// The record number names the file with three digits: 202 gives data/room/202.dat and 7
		// gives data/room/007.dat, under Contents in the streaming assets folder.
		int nNum = GetNum(chKifuName, nLen);
		
		nowKifuFileName = nNum;
			
		string szKifuPath = string.Format(@"data/room/"+nNum.ToString("D3")+ ".dat");
		
		Debug.Log(szKifuPath);

		string path = Application.streamingAssetsPath + "/" + "Contents/" + szKifuPath;
		path = System.IO.Path.Combine(Application.streamingAssetsPath, path);

		// Save_SS_Interface is called only when LoadRoomKifu returns 1.
		if (Game.GameEngine.LoadRoomKifu(path) == 1)
		{
			Game.GameEngine.Save_SS_Interface();
		}
		
		return ;
	}

	public void SetMasu(MASU nType)
	{
		int cnt, i, j;
		// The count and piece are reset first, so EMPTY returns with an empty list. It does not
		// call DrawMovablePos, so marks already on the board are left as they are here.
		m_nRoadCnt = 0;
		nKoma = 0;
		
		if (nType == MASU.MASU_EMPTY)
		{
			return ;
		}
		
		// Patterns 01 and 02 are fixed lists of square codes and skip the engine query.
		if (nType == MASU.MASU_01)
		{
			m_byRoadPos[0] =  18;
			m_byRoadPos[1] =  34;
			m_byRoadPos[2] =  49;
			m_nRoadCnt = 3;
			DrawMovablePos();
			return ;
		}
		if (nType == MASU.MASU_02)
		{
			m_byRoadPos[0] =  70;
			m_byRoadPos[1] =  68;
			m_byRoadPos[2] =  52;
			m_byRoadPos[3] =  36;
			m_byRoadPos[4] =  20;
			m_nRoadCnt = 5;
			DrawMovablePos();
			return ;
		}
		
		// 局面の読み込み
		GameExtern.ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);
		if (nType == MASU.MASU_CENTER)
		{
			// 85 is 0x55, both nibbles 5, the middle square of the 1..9 by 1..9 code space. The
			// piece on it is the one tested below.
			nKoma = nBoard[85];
		}
		
		// 移動処理	
		for (cnt = 17; cnt < 170; cnt++)
		{
			// cnt runs from 0x11 to 0xA9, and both the high nibble i and the low nibble j must be
			// 1 to 9. Codes such as 0x1A (26, j = 10) or 0x20 (32, j = 0) are skipped, so exactly
			// 81 squares are visited, the last being 0x99 (153).
			i = cnt >> 4 & 0x0f;
			if (i == 0 || i > 9)
			{
				continue;
			}
			j = cnt & 0x0f;
			if (j == 0 || j > 9)
			{
				continue;
			}
			
			if (nType == MASU.MASU_CENTER)
			{
				// Asks the engine whether the piece on 85 can move to cnt; results 0, 1 and 2
				// count as reachable. j is overwritten by the result, and the low nibble is not
				// read again in this iteration.
				j = GameExtern.ShogiDXLib.DoSS_CheckMoveable(nBoard, nUpDai, nDownDai, 85, cnt, nKoma);
				if(j == 0 || j == 2 || j == 1)
				{
					m_byRoadPos[m_nRoadCnt] = (byte)cnt;
					m_nRoadCnt++;
				}
			}
			else if (nType == MASU.MASU_03)
			{
				// MASU_03 marks every square whose high nibble is 1 to 3, which is 27 squares.
				if (i > 0 && i < 4)
				{
					m_byRoadPos[m_nRoadCnt] = (byte)cnt;
					m_nRoadCnt++;
				}
			}
			else if (nType == MASU.MASU_04)
			{
				// MASU_04 marks high nibbles 1 to 3 and 7 to 9, which is 54 squares and fits
				// within the 80 slots of m_byRoadPos.
				if (i != 4 && i != 5 && i != 6)
				{
					m_byRoadPos[m_nRoadCnt] = (byte)cnt;
					m_nRoadCnt++;
				}
			}
		}
		DrawMovablePos();
	}
	
	private void DrawMovablePos()
	{
		int cnt;
		KomaBoard tmpKoma;
		
		// All existing marks are cleared first, so each call shows exactly the current list.
		Game.GameEngine.ResetMoveablePos();
		
		for (cnt = 0; cnt < m_nRoadCnt; cnt++)
		{
			// Converts a square code to its board cell and turns on the cell's first child texture
			// with the movable mark.
			tmpKoma = Game.GameEngine.GetXYFromPos(m_byRoadPos[cnt]);
			tmpKoma.transform.GetChild(0).GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpMoveMark[(int)Game.GameEngine.MOVABLE_POS_MARK.MOVABLE_POS_MARK_ARIKO];
			tmpKoma.transform.GetChild(0).GetComponent<UITexture>().enabled = true;
		}
	}
	
	private void SetKifuPos(int nPos)
	{
		// By default the position change also updates the display.
		SetKifuPos(nPos, 1);
	}
	private void SetKifuPos(int nPos, int bUpdate)
	{
		// DoSS_Replay moves the engine's record position to nPos. Callers redraw the main board
		// themselves afterwards.
		GameExtern.ShogiDXLib.DoSS_Replay(nPos);
		
		if (bUpdate != 0)
		{
			UpdateBoard();
		}
	}
	
	void UpdateBoard()
	{
	}
	

	public void OnTouchDown()
	{
		// A touch acts like the Next button.
		OnCommand("ID_BTN_ROOM_NEXT");
	}
	//IEnumerator はUnityEngine.Collectionsではなくて、
	//		using System.Collections;　標準のやつ
	IEnumerator OnTimer_Talk(float nTime)
	{
		// Shows one more character per step and waits nTime seconds between steps (0.02 from
		// StartTimer), so a 40-character line takes about 0.8 seconds.
		while(m_nTalkCur < m_nTalkLen)
		{
			m_nTalkCur++;
			msgText.GetComponent<UILabel>().text = m_szTalk.Substring(0, m_nTalkCur);
			
			yield return new WaitForSeconds(nTime);
		}
		// When the line is done, the cursor flag is set, and EndTimer clears m_bAutoTalk and
		// redraws, which shows the cursor.
		m_bDrawCursor = true;
		
		EndTimer((int)TM.TM_TALK);
		
		yield break;
	}
	
	IEnumerator OnTimer_AutoPlay(float nTime)
	{
		// Counts from the engine position at the start up to m_nKifuEnd with a local counter. For
		// "6~9" it steps three times, one second apart, with each step taken before its wait and
		// drawn after it.
		int nCurrentPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
		while(nCurrentPos < m_nKifuEnd)
		{
			OnController((int)AUTOPLAY_COMMAND_ID.ID_STEPFORWARD);
			yield return new WaitForSeconds(nTime);
			Game.GameEngine.DrawMainBoard();
			nCurrentPos++;
		}
		// When the range is done, it advances past the KIFU line and continues the chain.
		m_bAutoPlay = false;
		m_nRoomCmd++;
		MessageProc((int)WM.WM_ROOM_COMMAND);
		yield break;
	}

	private int OnController(int nID)
	{
		// nID AUTOPLAY_COMMAND_ID
		int nRet = 1;
		// nSize is the length of the loaded record. Stepping at or past it returns -1 without
		// moving.
		int nPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
		int nSize = GameExtern.ShogiDXLib.DoSS_GetKifuSize(Game.GameEngine.SS_KIFU_ONLY);
		int nDrawPos = -1;
		int nFirstMove = 1;
		switch (nID)
		{
		case (int)AUTOPLAY_COMMAND_ID.ID_STEPFORWARD:
			if (nPos >= nSize)
			{
				return -1;
			}
			
			Game.GameEngine.PlayKomaSound();
			// The position is read again and the target is the next move.
			nPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
			nPos++;
			
			// MoveKoma plays one move forward from the record. A result of 0 returns -1 before the
			// engine position is changed.
			if (Game.GameEngine.MoveKoma(Game.GameEngine.PLACE_TYPE.PLACE_KIFU_FORWORD, null, nRet, nFirstMove) == 0)
			{
				return -1;
			}
			
			// The engine position is then set to the new index, so the next step starts from
			// there.
			SetKifuPos(nPos);
			nDrawPos = nPos;
			break;
		}
		UpdateBoard();
		
		return nDrawPos;
	}
	
	private void MessageProc(int message)
	{
		if (message == (int)WM.WM_ROOM_COMMAND)
		{
			if (m_bExit)
			{
				return;
			}
			// Every command read passes through here, including the recursive chain inside
			// ReadCommand, and the widgets are synced with the resulting flags after each read.
			ReadCommand();
			DrawRoomWnd();
		}
	}

	public void OnCommand(string szCommand)
	{
		// Fade timers lock out all input while m_bAutoBlack is set.
		if(m_bAutoBlack)
		{
			return;
		}
		switch(szCommand)
		{
		case ("ID_BTN_ROOM_PREV"):
			SetKeyLock();
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
			
			// Any running typewriter or replay is stopped before the state is rebuilt, so neither
			// coroutine writes to the screen afterwards.
			if (m_bAutoTalk)
			{
				EndTimer((int)TM.TM_TALK);
			}
			else if (m_bAutoPlay)
			{
				EndTimer((int)TM.TM_AUTOPLAY);
			}
			
			//盤面を消す
			m_bDrawBoard = false;
			Game.GameEngine.ResetMainBoard();
			
			//移動できる駒を消す
			m_bDrawMasu = false;
			
			//前の会話コマンドまで戻る
			string here;
			// Walks back from the line before the current one to the nearest talk line. For
			// example, with talk at command 4 in room 0, command 3 is a directive and command 2 is
			// talk, so the walk stops at 2. If no talk line is found, it ends at 0.
			int i = m_nRoomCmd;
			do
			{
				i--;
				here = g_szCommand[SchoolMenuWnd.g_nRoom, i];
				if(string.IsNullOrEmpty(strstr_(here, "/*")))
				{
					break;
				}
			}while(i>0);
			if(i<0)
				i=0;
			
			
			// The board and highlights were cleared above; RestoreCommand redraws them from the
			// last record and highlight before i and then types line i again.
			if (i < m_nRoomCmd)
			{
				m_nRoomCmd = i;
				RestoreCommand();
			}
			break;
		case ("ID_BTN_ROOM_NEXT"):
			SetKeyLock();
			// 会話の途中を消して次の会話へ
			
			if (m_bAutoTalk)
			{
				// While typing, Next only completes the line and shows the cursor. m_nRoomCmd
				// stays where it is, so a second Next advances.
				m_nTalkCur = m_nTalkLen;
				msgText.GetComponent<UILabel>().text = m_szTalk;
				m_bDrawCursor = true;
				
				cursor.SetActive(m_bDrawCursor);
				
				EndTimer((int)TM.TM_TALK);
			}
			else if (m_bAutoPlay)
			{
				// 再生終了
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
				
				// During a replay, Next jumps to the end of the range, stops the coroutine and
				// advances just as the coroutine would have on finishing.
				m_nKifuCur = m_nKifuEnd;
				// 最終状態まで棋譜再生
				SetKifuPos(m_nKifuCur);
				
				EndTimer((int)TM.TM_AUTOPLAY);
				
				Game.GameEngine.DrawMainBoard();
				
				m_nRoomCmd++;
				// 次の会話を実行
				MessageProc((int)WM.WM_ROOM_COMMAND);
			}
			else
			{
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
				
				// Otherwise the shown line is done, and the next command runs.
				m_nRoomCmd++;
				// 次の会話を実行
				MessageProc((int)WM.WM_ROOM_COMMAND);
			}
			break;
		case ("ID_BTN_ROOM_EXIT"):
			SetKeyLock();
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
			// Engine keys are disabled while the confirmation dialog is open. Message id 1000
			// routes the answer to OnClick_MessageControl.
			GameRes.g_GameRes.EnableKey(false);
			// 終了確認ウィンドウ
			MessageControl.OnShowWindow(g_szConfirmExit, 0, 1000, this);
			break;
		default:
			break;
		}
	}
	
	private void StartTimer(int nID)
	{
		// time is in milliseconds and is converted to seconds for the coroutines: 1000 gives 1.0 s
		// per replay step, and 20 gives 0.02 s per character.
		int time = 0;
		
		switch (nID)
		{
		case (int)(TM.TM_AUTOPLAY):
			time = 1000;
			// A replay clears the speaker name and message text and enables engine keys.
			// DrawRoomWnd hides the message window while m_bAutoPlay is set.
			m_bAutoPlay = true;
			
			characterName.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = string.Empty;
			cAutoPlay = StartCoroutine(OnTimer_AutoPlay(time*0.001f));
			
			msgText.GetComponent<UILabel>().text = string.Empty;

			GameRes.g_GameRes.EnableKey(true);
			break;
		case (int)(TM.TM_TALK):
			time = 20;
			m_bAutoTalk = true;
			// The coroutine handle is kept so EndTimer can stop it.
			cAutoTalk = StartCoroutine(OnTimer_Talk(time*0.001f));
			break;
		case (int)(TM.TM_BLACKIN):
			// The fade ids only set the starting alpha and the input lock; no coroutine is started
			// for them here.
			m_nBlackAlpha = 0xff;
			time = 10;
			m_bAutoBlack = true;
			break;
		case (int)(TM.TM_BLACKOUT):
			m_nBlackAlpha = 0;
			time = 10;
			m_bAutoBlack = true;
			break;
		default:
			break;
		}
	}
	
	private void EndTimer(int nID)
	{
		// Clears the matching flag and stops the matching coroutine if one was started, then
		// redraws, so the message window, title and cursor follow the new flags.
		if (nID == (int)(TM.TM_TALK))
		{
			m_bAutoTalk = false;
			if(cAutoTalk != null)
			{
				StopCoroutine(cAutoTalk);
			}
		}
		else if (nID == (int)(TM.TM_AUTOPLAY))
		{
			m_bAutoPlay = false;
			if(cAutoPlay != null)
			{
				StopCoroutine(cAutoPlay);
			}
		}else if(nID == (int)(TM.TM_BLACKIN) || nID == (int)(TM.TM_BLACKOUT))
		{
			m_bAutoBlack = false;
		}
		DrawRoomWnd();
	}
	
	/// <summary>
	/// Handles returned by StartCoroutine. They are null until the first replay or typing starts.
	/// </summary>
	Coroutine cAutoPlay;
	Coroutine cAutoTalk;
	
	void Update()
	{
		// Keys are ignored unless both this screen and the control buttons allow them.
		if(!isEnableKey || !ControlButton_Root.Instance.isEnableKey)
		{
			return;
		}

		// Keys act on release, with at most one command per frame. A, Return, keypad Enter and
		// Space mean Next, B means Prev and Y means Exit, and each plays the click animation of
		// the matching button slot (2, 1 and 0).
		if(Input.GetKeyUp(KeyCode.A) 
            || Input.GetKeyUp(KeyCode.Return) 
            || Input.GetKeyUp(KeyCode.KeypadEnter) 
            || Input.GetKeyUp(KeyCode.Space))
		{
			// Aキー
			ControlButton_Root.Instance.PlayClickedAnim(ControlButton_Root.Instance.vsRoomBtns[2]);
			OnCommand("ID_BTN_ROOM_NEXT");
			return;
		}
		else if(Input.GetKeyUp(KeyCode.B))
		{
			// Bキー
			ControlButton_Root.Instance.PlayClickedAnim(ControlButton_Root.Instance.vsRoomBtns[1]);
			OnCommand("ID_BTN_ROOM_PREV");
			return;
		}
		else if(Input.GetKeyUp(KeyCode.Y))
		{
			ControlButton_Root.Instance.PlayClickedAnim(ControlButton_Root.Instance.vsRoomBtns[0]);
			OnCommand("ID_BTN_ROOM_EXIT");
			return;
		}
	}

	//--
	private void SetKeyLock()
	{
	}

	private void MyDestroy()
	{
		// Ends the lesson: clears the engine's room flag, hides the parent panel, locks keys and
		// sets m_bExit so no further command is read.
		GameExtern.ShogiDXLib.DoSetRoomFlag(0);
		transform.parent.gameObject.GetComponent<UIPanel>().alpha = 0;
		isEnableKey = false;
		m_bExit = true;
		
		SetKeyLock();
		
		// Stores 1 as the room's resume index, so reopening the lesson starts from its first
		// numbered line.
		Global.g_userInfo.SetRoomCmd(SchoolMenuWnd.g_nRoom, 1);
		// Stops the engine's TIMER_ID_RANDOM timer and resets its time count.
		Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TIMER_ID_RANDOM);
		Game.GameEngine.ResetTimeCount();
		
		// The board hides over 0.5 seconds while the window manager switches to the menu window.
		StartCoroutine(ControlButton_Root.Instance.HideGameBoard(0.5f));
		ShogiWndMgr.Instance.SwitchWindow((int)ShogiWndMgr.SHOGI_WND.SHOGI_WND_MENU,(int)SchoolMenuWnd.WM.WM_SCHOOL_FREE_STEP);
	}

	// 終了確認ウィンドウ(MessageControlで呼ばれる)
	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		// Acts only on dialog 1000, the exit confirmation: button 0 ("Yes") leaves the lesson, button 1
		// ("No") gives back the keys that were turned off before asking.
		switch (messageID)
		{
		case 1000:
			// 「はい」を押された時の処理
			switch (btnIndex)
			{
			case 0:
				// 「はい」
				MyDestroy();
				break;
			case 1:
				// 「いいえ」
				GameRes.g_GameRes.EnableKey(true);
				break;
			}
			break;
		}
	}
}
