/*
 * Runs a scripted two-character dialogue scene from a table of command strings. The row comes from
 * the current pair partner, and the table from whether the scene plays before or after the match.
 * ProcCommand pulls entries through ReadCommand, which sorts each into end, control, character or
 * talk. Character lines update the two portraits, talk lines start a coroutine that types the text
 * out, and reading pauses at the first character line whose step number is above m_nCmdNo. Each
 * advance (click, touch or key) either finishes the typing at once or runs ProcCommand again and
 * raises m_nCmdNo. OnInitWindow must run before OnShowWindow because it resets the read position
 * and counters. Reaching the end marker or pressing skip runs MyDestroy, which hands off to the
 * next match or back to pair setup.
 */
using System;
using System.Collections;
using UnityEngine;

public class Event_Root : MonoBehaviour
{
	/// <summary>
	/// Values match ReadCommand's return codes, cast directly: 0 end marker, 1 control line, 2
	/// character line, 3 talk pair. ReadCommand can also return -1 for a character line it cannot
	/// parse; that has no member here, and ProcCommand treats it as a stop.
	/// </summary>
	public enum CMDTYPE
	{
		CMD_END,
		CMD_CTRL,
		CMD_CHARA,
		CMD_TALK
	}

	public enum TM
	{
		TM_AUTOPLAY,
		TM_TALK,
		TM_BLACKIN,
		TM_BLACKOUT
	}

	/// <summary>
	/// Parsed state of one portrait slot from a character line. For example
	/// "[1,1],[COMN_chr08_act6],[0,350]" gives side 1, fade 1, image COMN_chr08_act6, posX 0 and
	/// posY 350.
	/// </summary>
	public struct CharacterAct
	{
		public bool exist;

		public int side;

		/// <summary>
		/// In SetCharacter, 1 fades the portrait in, 2 fades it out and hides its name plate, and
		/// any other value leaves its alpha as it is.
		/// </summary>
		public int fade;

		public string image;

		/// <summary>
		/// posX and posY are where the message window moves when this slot's character speaks; the
		/// scripts use (0,350) for the first slot and (0,-350) for the second.
		/// </summary>
		public int posX;

		public int posY;

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", exist, side, fade, image, posX, posY);
		}
	}

	/// <summary>
	/// Matches the second dimension of both script tables.
	/// </summary>
	public const int MAX_EVENT_COUNT = 60;

	/// <summary>
	/// Gates keyboard and touch input in Update and OnTouchDown; MyDestroy clears it so no further
	/// advance starts while the scene closes.
	/// </summary>
	public bool isEnableKey;

	public GameObject character1Tex;

	public GameObject character1Name;

	public GameObject character2Tex;

	public GameObject character2Name;

	public GameObject eventMsgWnd;

	public GameObject msgText;

	public GameObject cursor;

	public GameObject bg;

	public GameObject btnSkip;

	/// <summary>
	/// Set by MyDestroy; while true, ProcCommand returns without reading. OnCreate and OnShowWindow
	/// clear it.
	/// </summary>
	private bool m_bExit;

	private bool m_bDrawTalk;

	private bool m_bDrawCursor;

	/// <summary>
	/// While true, OnCommand ignores every command.
	/// </summary>
	private bool m_bAutoBlack;

	/// <summary>
	/// True while the typing coroutine runs. OnCommand checks it to decide whether an advance
	/// completes the current line or moves on to the next step.
	/// </summary>
	private bool m_bAutoTalk;

	/// <summary>
	/// Index of the next entry to read in the current script row; reset only in OnInitWindow.
	/// </summary>
	private int m_nEventCmd;

	private int m_nTalkLen;

	private int m_nTalkCur;

	private int m_nPosX;

	private int m_nPosY;

	/// <summary>
	/// Step counter compared against each character line's number; it starts at 1 and rises by one
	/// after every ProcCommand run triggered by an advance.
	/// </summary>
	private int m_nCmdNo;

	/// <summary>
	/// Step number parsed from the character line most recently read.
	/// </summary>
	private int m_nCurCmdNo;

	/// <summary>
	/// Chosen in OnInitWindow: true starts the next match after the scene, false returns to pair
	/// setup.
	/// </summary>
	private bool m_bStartGame;

	public string[,] m_szEventCmd = new string[6, 60]
	{
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[],[],[]:BK[]:BGM[]*/",
			"[香川愛生][はじめまして。道場へようこそ！##ここではお客様同士で対局ができるんです##よ。]",
			"[][]",
			"/*02:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[],[],[]:BK[]:BGM[]*/",
			"[香川愛生][早速対局してみましょうか。]",
			"[][]",
			"/*03:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,1],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[売店の店員][いらっしゃいませー。##グッズはいかがですか？]",
			"/*04:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][あ、売店の店員さん。##まずは対局をしようかと。]",
			"[売店の店員][]",
			"/*05:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/",
			"/*05:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][ねえ、あんた、初めてなの？]",
			"/*06:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][こら。ちゃんと挨拶しましょうね。##あら？\u3000あなた、どこかで見たような…]",
			"[道場の少年][]",
			"/*07:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][よく言われるんだよね。##だれかの子供の頃に似てるらしいね。]",
			"/*08:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/",
			"/*08:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,1],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[売店の店員][折角ですから、##グッズも見ていってくださいね。]",
			"/*09:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/",
			"/*09:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,1],[COMN_chr02_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][そうそう。##初心者はグッズでも買ってれば？]",
			"/*10:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][もう。##ちゃんと対局できますから。]",
			"[道場の少年][]",
			"/*11:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][どうだか。##ひとりで大丈夫？]",
			"/*12:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][確かにちょっと心配ですね…。##では、ペア将棋はどうですか？]",
			"[道場の少年][]",
			"/*13:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][いいね。##ちょうど４人だし。##望むところだ！]",
			"/*14:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"/*14:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr01_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[売店の店員][負けたら、##グッズを買っていってくださいね]",
			"/*15:AC[]:[1,2],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr01_act1],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][さっきはたまたま勝てたみたいだけど。##次はそうはいかないよ！##もっと強い人がいるんだ。]",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][誰かしら？]",
			"[道場の少年][]",
			"/*03:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/",
			"/*03:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋アイドル][初めまして！\u3000あなたのハートに頭金☆##将棋アイドルです！]",
			"/*04:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][えっ…。##将棋の…アイドルなんですか？]",
			"[将棋アイドル][]",
			"/*05:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋アイドル][アイドル活動をしながら##将棋の普及にも取り組んでいるんです！##歌って踊れる将棋アイドルです☆]",
			"/*06:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][道場に通ってるの？]",
			"[将棋アイドル][]",
			"/*07:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr03_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋アイドル][はい！##初段を目指して頑張ってます☆]",
			"/*08:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr03_act2],[0,-350]:BK[]:BGM[]*/",
			"/*08:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][ね？\u3000今度はそう簡単にはいかないから。]",
			"/*09:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][そのようね。##気を引き締めてがんばりましょう！]",
			"[道場の少年][]",
			"/*10:AC[]:[1,2],[COMN_chr08_act2],[0,350]:[0,2],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr03_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋アイドル][さぁ、次こそ負けませんよ！##実はこの道場にはすごい人がいるんです！]",
			"/*02:AC[]:[1,2],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr03_act1],[0,-350]:BK[]:BGM[]*/",
			"/*02:AC[]:[1,1],[COMN_chr04_act3],[0,350]:[0,0],[COMN_chr03_act1],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][呼んだかい？\u3000そして読んだかい？]",
			"[将棋アイドル][]",
			"/*03:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][]",
			"[将棋アイドル][はい！##呼びましたし、いつも読んでます☆]",
			"/*04:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,2],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"/*04:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,1],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][]",
			"[香川愛生][読んだって…もしかして？]",
			"/*05:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,2],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/",
			"/*05:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,1],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][]",
			"[将棋アイドル][この人は将棋ライトノベルの作家さん##なんですよ！##ベストセラーをばんばん出しちゃって！]",
			"/*06:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,2],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/",
			"/*06:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,1],[COMN_chr08_act6],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][]",
			"[香川愛生][わあ。##私もファンなんです。##サインもらってもいいですか？]",
			"/*07:AC[]:[1,0],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr08_act6],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][なんと望外な展開ッ……！##そのかわりに一局どうですか！？]",
			"[香川愛生][]",
			"/*08:AC[]:[1,0],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][]",
			"[香川愛生][あっはい、お安い御用です。##お手柔らかに……！]",
			"/*09:AC[]:[1,2],[COMN_chr04_act6],[0,350]:[0,2],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr04_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[ラノベ作家][先ほどは世を忍ぶ仮の姿ァ……##次こそ真の姿を見せましょうぞ。]",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr04_act1],[0,-350]:BK[]:BGM[]*/",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][みなさんこんにちは！##将棋実況者でーす。]",
			"/*03:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][あれ？##なんだかどこかで見たような…]",
			"[将棋実況者][]",
			"/*04:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act8],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][えっ。##い、いやいやいや。##そんなのただの相掛かりですよ！]",
			"/*05:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act8],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][…言いがかり、って言いたいのね。##実況というのは？]",
			"[将棋実況者][]",
			"/*06:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][対局しながら実況する##動画を配信しているんです。##これでもかなりの売れっ子ォなんですよ～]",
			"/*07:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][物好きなひともいるもんね。##では指してみましょうか。]",
			"[将棋実況者][]",
			"/*08:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][それでは対戦##よろしくお願いしまァす！]",
			"/*09:AC[]:[1,0],[COMN_chr08_act7],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][いきなり実況開始！？]",
			"[将棋実況者][]",
			"/*10:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][みなさんこんにちは！##将棋実況者です。##さぁて今週の対戦相手さんは～？]",
			"/*02:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][（歩で叩いてやりたいなこの人…）]",
			"[将棋実況者][]",
			"/*03:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][今日ペアを組むのは、##お母さんがロシア人の金髪の美少女。##アナスタシアちゃんです！]",
			"/*04:AC[]:[1,2],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"/*04:AC[]:[1,1],[COMN_chr06_act3],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[アナスタシア][ズトラーストヴィチェ！##アーニャだよ！]",
			"[将棋実況者][]",
			"/*05:AC[]:[1,0],[COMN_chr06_act3],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[アナスタシア][]",
			"[将棋実況者][アナスタシアちゃんはアマの大会を##勝ち上がってプロ参加の棋戦にも##出場するほどの実力者！]",
			"/*06:AC[]:[1,0],[COMN_chr06_act6],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[アナスタシア][まだしょうぎ始めたばっかだけどね。]",
			"[将棋実況者][]",
			"/*07:AC[]:[1,0],[COMN_chr06_act6],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[アナスタシア][]",
			"[将棋実況者][どんな対局になるのか楽しみですね！]",
			"/*08:AC[]:[1,2],[COMN_chr06_act6],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"/*08:AC[]:[1,1],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][全部実況してくれるから##ある意味ラクですね…。]",
			"[将棋実況者][]",
			"/*09:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr06_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[アナスタシア][もう、こうなったら##この道場でイチバン強いひとを##呼ぶしかない。]",
			"/*02:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr06_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][一番強いひと？]",
			"[アナスタシア][]",
			"/*03:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr06_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[アナスタシア][サオトメーーー！]",
			"/*04:AC[]:[1,2],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr06_act1],[0,-350]:BK[]:BGM[]*/",
			"/*04:AC[]:[1,1],[COMN_chr07_act8],[0,350]:[0,0],[COMN_chr06_act1],[0,-350]:BK[]:BGM[]*/",
			"[早乙女 香][アーニャ…！##大きな声をださないの。]",
			"[アナスタシア][]",
			"/*05:AC[]:[1,0],[COMN_chr07_act8],[0,350]:[0,0],[COMN_chr06_act8],[0,-350]:BK[]:BGM[]*/",
			"[早乙女 香][]",
			"[アナスタシア][あ。##イズヴィニーチェ…ごめんなさい。]",
			"/*06:AC[]:[1,2],[COMN_chr07_act8],[0,350]:[0,2],[COMN_chr06_act8],[0,-350]:BK[]:BGM[]*/",
			"/*06:AC[]:[1,1],[COMN_chr08_act2],[0,350]:[0,1],[COMN_chr07_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][あなたが早乙女さんね。]",
			"[早乙女 香][]",
			"/*07:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr07_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[早乙女 香][はじめまして。##お会いできて光栄です。]",
			"/*08:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,2],[COMN_chr07_act3],[0,-350]:BK[]:BGM[]*/",
			"/*08:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,1],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[アナスタシア][サオトメは強いんだよ！##ジョリューだからね！]",
			"/*09:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][楽しみですね。##それでは始めましょうか。]",
			"[アナスタシア][]",
			"/*10:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		}
	};

	/// <summary>
	/// After-match scripts in the same format and row order as m_szEventCmd; m_bBeforeEvent selects
	/// between the two tables.
	/// </summary>
	public string[,] m_szEvent2Cmd = new string[6, 60]
	{
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][おめでとう！##いい指し回しでしたね。]",
			"[道場の少年][]",
			"/*02:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][へぇ、やるじゃん。##まぐれにしても運が良かったね。]",
			"/*03:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][またそんなこと言って。##しっかり実力を発揮したんですよ。]",
			"[道場の少年][]",
			"/*04:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/",
			"/*04:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,1],[COMN_chr01_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[売店の店員][おめでとうございますー。##勝利の記念にグッズはいかがですか？]",
			"/*05:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr01_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][わたしたち、次の対局をしたいんだけど…]",
			"[売店の店員][]",
			"/*06:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[売店の店員][とっても珍しい直筆扇子があるんですよ。##香川先生もいかがですか？]",
			"/*07:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][そうなんですね！##どんな扇子なんですか？]",
			"[売店の店員][]",
			"/*08:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[売店の店員][確か、「番長」って揮毫されていて。]",
			"/*09:AC[]:[1,0],[COMN_chr08_act7],[0,350]:[0,0],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][…遠慮しておきます…]",
			"[売店の店員][]",
			"/*10:AC[]:[1,2],[COMN_chr08_act7],[0,350]:[0,2],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act7],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][そんな…。##まさかまた負けるなんて…。]",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr02_act7],[0,-350]:BK[]:BGM[]*/",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr03_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋アイドル][うわ～ん！##悔しいです～！？]",
			"/*03:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr03_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][落ち着いて指せましたね。##調子出てきたんじゃないですか？]",
			"[将棋アイドル][]",
			"/*04:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr03_act5],[0,-350]:BK[]:BGM[]*/",
			"/*04:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr02_act4],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][今日は厄日だ…。##もう帰んなきゃ。]",
			"/*05:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act4],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][きみも元気だしてね。##筋はいいからきっと強くなるよ。##プロだって目指せるかも。]",
			"[道場の少年][]",
			"/*06:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][ちぇっ。言われなくたって！##いつかタイトルだって獲ってやるんだ！]",
			"/*07:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][その意気ね！##まずはアマチュアのタイトルを二連覇して##中学三年生でプロ入りして。]",
			"[道場の少年][]",
			"/*08:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[道場の少年][…なんだか具体的だね？]",
			"/*09:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][お互いがんばりましょうね！]",
			"[道場の少年][]",
			"/*10:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr04_act7],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[ラノベ作家][ぎゃああ。##これはお見事。##参りました。]",
			"/*02:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr04_act7],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][今回もうまく指せましたね！]",
			"[ラノベ作家][]",
			"/*03:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr04_act7],[0,-350]:BK[]:BGM[]*/",
			"/*03:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr03_act7],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋アイドル][また負けちゃいました～##初段への道は遠いなぁ…。]",
			"/*04:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr03_act7],[0,-350]:BK[]:BGM[]*/",
			"/*04:AC[]:[1,1],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr03_act7],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][いえいえっ可憐な指し回しでしたとも。##ご一緒できて僥倖でした！]",
			"[将棋アイドル][]",
			"/*05:AC[]:[1,0],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"[ラノベ作家][]",
			"[将棋アイドル][えへへ。##照れちゃいます。##また小説読もうかなぁ。]",
			"/*06:AC[]:[1,2],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"/*06:AC[]:[1,1],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][（なんか仲良さそうだな……）]",
			"[将棋アイドル][]",
			"/*07:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr03_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋アイドル][さ、帰ってレッスンしなきゃ。##歌とダンスと詰将棋！]",
			"/*08:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][がんばって！##応援していますね。]",
			"[将棋アイドル][]",
			"/*09:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act7],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][残念、負けちゃいました～～。]",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr05_act7],[0,-350]:BK[]:BGM[]*/",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr04_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[ラノベ作家][いや参った。##まさかこれほどとは。]",
			"/*03:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr04_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][お疲れさまでした。##おふたりとも、お強かったですよ。]",
			"[ラノベ作家][]",
			"/*04:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr04_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[ラノベ作家][熱い戦いをありがとう。##創作意欲がわいてきたよ！]",
			"/*05:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr04_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][それはよかったです！##作品、たのしみにしていますね。]",
			"[ラノベ作家][]",
			"/*06:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr04_act2],[0,-350]:BK[]:BGM[]*/",
			"/*06:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][今回は、配信はじまって以来の##強敵だったかもしれませんね。##さぁ、リベンジの機会はあるのでしょうか？]",
			"/*07:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][まだ実況してるの…？]",
			"[将棋実況者][]",
			"/*08:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][次の動画で、またお会いしましょう！]",
			"/*09:AC[]:[1,2],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr06_act7],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[アナスタシア][ウワーーーン！##負けた～～～]",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr06_act7],[0,-350]:BK[]:BGM[]*/",
			"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][いやー。##まさかアナスタシアちゃんと組んでも##勝てないなんて、思いもしませんでした。]",
			"/*03:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act5],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][お疲れさまでした。##白熱の対局でしたね。]",
			"[将棋実況者][]",
			"/*04:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][それでは、##香川先生にもお話を聞いてみましょう。]",
			"/*05:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][今回の勝因は##どういったところだったでしょうか？]",
			"/*06:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][えっ？\u3000そうですね…##息の合ったふたりのコンビネーションが##良かったんじゃないでしょうか。]",
			"[将棋実況者][]",
			"/*07:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][次戦にむけて、意気込みをお願いします。]",
			"/*08:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][えっと…次も、ふたりでちからを##合わせてがんばります。]",
			"[将棋実況者][]",
			"/*09:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][いい対局を期待していますね。##それではここまでご視聴いただき、##ありがとうございました！]",
			"/*10:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[将棋実況者][よろしければチャンネル登録、##高評価もお願いします。]",
			"/*11:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][どこかで聞いたようなフレーズですね。##わたしもチャンネル登録してみようかな。]",
			"[将棋実況者][]",
			"/*12:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/",
			"/*00:AC[BKIN],[----],BK[],BGM[]*/",
			"/*01:AC[]:[1,1],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr07_act8],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[早乙女 香][ま、…けた。]",
			"/*02:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr07_act8],[0,-350]:BK[]:BGM[]*/",
			"/*02:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[アナスタシア][あーーー、ダメだった。##でもスゴイ将棋だったね。##ハラショー！]",
			"/*03:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][いい勝負でしたね。##おふたりとも、さすがの指し回しでした。]",
			"[アナスタシア][]",
			"/*04:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/",
			"/*04:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/",
			"[香川愛生][]",
			"[早乙女 香][こんなところで負けてちゃ、##あの人に追いつけない…。]",
			"/*05:AC[]:[1,2],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/",
			"/*05:AC[]:[1,1],[COMN_chr06_act1],[0,350]:[0,0],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/",
			"[アナスタシア][くやしいー。##でも、サオトメや、みんなと##しょうぎで遊べてたのしかった。]",
			"[早乙女 香][]",
			"/*06:AC[]:[1,0],[COMN_chr06_act1],[0,350]:[0,0],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/",
			"[アナスタシア][スパスィーバ！ ありがとね。]",
			"[早乙女 香][]",
			"/*07:AC[]:[1,0],[COMN_chr06_act1],[0,350]:[0,0],[COMN_chr07_act6],[0,-350]:BK[]:BGM[]*/",
			"[アナスタシア][]",
			"[早乙女 香][……ううん、こちらこそありがとう。##そうだね。##強くなって、もっともっと楽しみたいな。]",
			"/*08:AC[]:[1,2],[COMN_chr06_act1],[0,350]:[0,1],[COMN_chr07_act6],[0,-350]:BK[]:BGM[]*/",
			"/*08:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[],[],[]:BK[]:BGM[]*/",
			"[香川愛生][ペア将棋はこれでおしまいです。##これからも将棋を楽しんでいきましょうね。##ありがとうございました！]",
			"[][]",
			"/*09:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[],[],[]:BK[]:BGM[]*/",
			"/*NEXT[GAME]*/",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		}
	};

	/// <summary>
	/// Assigned in Awake, before the object is deactivated, so other code can reach this controller
	/// while it is hidden.
	/// </summary>
	public static Event_Root Instance;

	private CharacterAct m_chara1 = default(CharacterAct);

	private CharacterAct m_chara2 = default(CharacterAct);

	private string m_szName1 = string.Empty;

	private string m_szTalk1 = string.Empty;

	private string m_szName2 = string.Empty;

	private string m_szTalk2 = string.Empty;

	/// <summary>
	/// Text being typed out; SetTalk takes it from whichever slot has a non-empty message.
	/// </summary>
	private string m_szTalk = string.Empty;

	/// <summary>
	/// Handle of the typing coroutine, kept so EndTimer can stop it early.
	/// </summary>
	private Coroutine cAutoTalk;

	/// <summary>
	/// Selects the before-match table when true and the after-match table when false; set by
	/// OnInitWindow.
	/// </summary>
	private bool m_bBeforeEvent = true;

	/// <summary>
	/// Forces full panel alpha, then deactivates the object, so the scene stays hidden until
	/// something else activates it.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		base.gameObject.GetComponent<UIPanel>().alpha = 1f;
		base.gameObject.SetActive(false);
	}

	private void Start()
	{
	}

	/// <summary>
	/// Resets per-scene flags. m_nCmdNo starts at 1 so the first ProcCommand run handles the
	/// step-00 control lines and step 01 together.
	/// </summary>
	private void OnCreate()
	{
		m_bExit = false;
		m_bDrawTalk = false;
		m_bDrawCursor = false;
		m_bAutoBlack = false;
		m_bAutoTalk = false;
		m_nCmdNo = 1;
		m_nCurCmdNo = 0;
		msgText.GetComponent<UILabel>().text = string.Empty;
	}

	/// <summary>
	/// Prepares the shared game screen for a scene. It locks the game's own keys, enables this
	/// window's keys, swaps the board background, clears the board, resets state and starts the
	/// BGM. The read position is reset only here, so OnShowWindow without this call continues from
	/// the old position.
	/// </summary>
	public void OnInitWindow(bool bStartGame = true, bool bBefore = true)
	{
		m_bStartGame = bStartGame;
		m_bBeforeEvent = bBefore;
		GameRes.g_GameRes.EnableKey(false);
		isEnableKey = true;
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_EVENT);
		GameRes.g_GameRes.boardBG.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_bg_1") as Texture;
		GameRes.g_GameRes.HideCursor();
		Game.GameEngine.ResetMainBoard();
		OnCreate();
		SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_REPLAY);
		m_nEventCmd = 0;
	}

	/// <summary>
	/// Runs the first step. Traced from a fresh OnInitWindow: entries 0 and 1 are control lines;
	/// entry 2 is step 01, which passes the check against m_nCmdNo 1 and sets the portraits;
	/// entries 3 and 4 form the first talk pair; entry 5 is step 02, which stops the loop. m_nCmdNo
	/// then becomes 2.
	/// </summary>
	public void OnShowWindow(bool bShowHide = false)
	{
		m_bExit = false;
		// Pair mode is set while the scene shows; StartGame later changes it to
		// GAME_MODE_PAIR_NEW.
		Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR);
		btnSkip.SetActive(true);
		ProcCommand();
		m_nCmdNo++;
	}

	/// <summary>
	/// Applies m_bDrawTalk and m_bDrawCursor to the objects. A name plate shows only for a
	/// non-empty name. It is called only from EndTimer and MyDestroy, so changing those flags alone
	/// does not update the screen.
	/// </summary>
	private void DrawEventWnd()
	{
		if (m_bDrawTalk)
		{
			eventMsgWnd.SetActive(true);
			if (m_szName1.Length > 0)
			{
				character1Name.SetActive(true);
			}
			else
			{
				character1Name.SetActive(false);
			}
			if (m_szName2.Length > 0)
			{
				character2Name.SetActive(true);
			}
			else
			{
				character2Name.SetActive(false);
			}
		}
		else
		{
			eventMsgWnd.SetActive(false);
			character1Name.SetActive(false);
			character2Name.SetActive(false);
		}
		cursor.SetActive(m_bDrawCursor);
	}

	/// <summary>
	/// Adds an AnimationSolver on first use so the click animation works on any button object.
	/// </summary>
	public void PlayClickedAnim(GameObject obj)
	{
		if (obj.GetComponent<AnimationSolver>() == null)
		{
			obj.AddComponent<AnimationSolver>();
		}
		obj.GetComponent<AnimationSolver>().ClickCmdButton();
	}

	/// <summary>
	/// Returns the text between the first strStart and the next strEnd after it, or everything
	/// after strStart when strEnd is empty. An empty strStart means "from the beginning" only when
	/// strEnd is found past index 0. Otherwise the code falls through with IndexOf("") equal to 0:
	/// a missing strEnd then gives the whole string, and one at index 0 gives an empty string.
	/// Empty input or a missing strStart gives an empty string. Example: SubString("[1,1]", "[",
	/// ",") returns "1".
	/// </summary>
	private string SubString(string strIn, string strStart, string strEnd = "")
	{
		if (strIn.Length == 0)
		{
			return string.Empty;
		}
		int nEndPos = 0;
		if (strStart.Length == 0)
		{
			nEndPos = strIn.IndexOf(strEnd);
			if (nEndPos > 0)
			{
				return strIn.Substring(0, nEndPos);
			}
		}
		int nStartPos = strIn.IndexOf(strStart);
		if (nStartPos == -1)
		{
			return string.Empty;
		}
		nStartPos += strStart.Length;
		if (strEnd.Length > 0)
		{
			// The end marker is searched only in the text after strStart. So for "[a][b]" with
			// "][" and "]" the result is "b", not text cut at the first ']'.
			nEndPos = strIn.Substring(nStartPos).IndexOf(strEnd);
			if (nEndPos == -1)
			{
				return strIn.Substring(nStartPos);
			}
			return strIn.Substring(nStartPos, nEndPos);
		}
		return strIn.Substring(nStartPos);
	}

	/// <summary>
	/// Splits "[name][text]": the name runs up to the first ']', and the text runs from "][" to the
	/// next ']', so a message cannot contain ']'. "##" becomes a newline before SetTalk measures
	/// the length, so each break counts as one typed character. "[][]" yields two empty strings.
	/// </summary>
	private void ReadTalkCmd(string strCmd, ref string charaName, ref string charaMsg)
	{
		charaName = SubString(strCmd, "[", "]");
		charaMsg = SubString(strCmd, "][", "]");
		charaMsg = charaMsg.Replace("##", "\n");
	}

	/// <summary>
	/// On empty input, or a parse error that is logged, it returns false and leaves nVal unchanged,
	/// so a failed field keeps its value from an earlier line.
	/// </summary>
	private bool ToInt(string strVal, ref int nVal)
	{
		if (string.IsNullOrEmpty(strVal))
		{
			return false;
		}
		try
		{
			nVal = int.Parse(strVal);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("Parse Int Error :" + ex.Message);
		}
		return false;
	}

	/// <summary>
	/// Parses one slot "[side,fade],[image],[posX,posY]". The side/fade bracket is cut before the
	/// first ",[", the image lies between the first "]," and the following ",[", and the position
	/// bracket follows the "]," after the first "],[". For "[1,1],[COMN_chr08_act6],[0,350]" the
	/// parts are "1", "1", "COMN_chr08_act6", "0" and "350". An empty slot "[],[],[]" yields "]"
	/// for every number, so none parse.
	/// </summary>
	private bool ReadCharacter(string strChara, ref CharacterAct charaAct)
	{
		string strSideFade = SubString(strChara, string.Empty, ",[");
		string strImagePart = SubString(strChara, "],", ",[");
		// Without "],[" there is no image or position part, and the slot is rejected before any
		// field changes.
		int nImagePos = strChara.IndexOf("],[");
		if (nImagePos == -1)
		{
			return false;
		}
		string strPosPart = SubString(strChara.Substring(nImagePos + 3), "],", string.Empty);
		string strSide = SubString(strSideFade, "[", ",");
		string strFade = SubString(strSideFade, ",", "]");
		string image = SubString(strImagePart, "[", "]");
		string strPosX = SubString(strPosPart, "[", ",");
		string strPosY = SubString(strPosPart, ",", "]");
		// Each parse overwrites bParsed, so exist and image follow the result of the posY parse; an
		// empty slot fails all four and marks the character absent.
		bool bParsed = ToInt(strSide, ref charaAct.side);
		bParsed = ToInt(strFade, ref charaAct.fade);
		bParsed = ToInt(strPosX, ref charaAct.posX);
		bParsed = ToInt(strPosY, ref charaAct.posY);
		if (bParsed)
		{
			charaAct.image = image;
			charaAct.exist = true;
		}
		else
		{
			charaAct.exist = false;
		}
		return bParsed;
	}

	private bool ReadCharaCmd(string strCmd, ref int cmdNo, ref CharacterAct charaAct1, ref CharacterAct charaAct2)
	{
		string strVal = SubString(strCmd, "/*", ":");
		if (strVal.Length > 0)
		{
			if (!ToInt(strVal, ref cmdNo))
			{
				return false;
			}
		}
		string strChara1 = SubString(strCmd, "AC[]:", ":");
		int nChara1Pos = strCmd.IndexOf("AC[]:");
		if (nChara1Pos == -1)
		{
			return false;
		}
		nChara1Pos += 5;
		// Searching from just after "AC[]:" makes the first "]:" found be the one closing slot
		// one.
		string strChara2 = SubString(strCmd.Substring(nChara1Pos), "]:", ":BK");
		if (strChara1.Length == 0 || strChara2.Length == 0)
		{
			return false;
		}
		bool bRead1 = ReadCharacter(strChara1, ref charaAct1);
		bool bRead2 = ReadCharacter(strChara2, ref charaAct2);
		if (!bRead1 && !bRead2)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Extracts the AC, BK and BGM bracket contents. It reports false only when AC is empty, which
	/// ReadCommand's earlier check already rules out.
	/// </summary>
	private bool ReadControlCmd(string strCmd, ref string strCtrl, ref string bk, ref string bgm)
	{
		strCtrl = SubString(strCmd, "AC[", "]");
		if (strCtrl.Length == 0)
		{
			return false;
		}
		bk = SubString(strCmd, "BK[", "]");
		bgm = SubString(strCmd, "BGM[", "]");
		return true;
	}

	/// <summary>
	/// Reads the entry at m_nEventCmd in the partner's row and returns a CMDTYPE value or -1,
	/// hiding the cursor on every read. For a talk pair it steps onto the second entry itself and
	/// leaves ProcCommand to step past it. For other types the index is left for ProcCommand to
	/// advance, which lets a gated character line be read again on the next advance.
	/// </summary>
	private int ReadCommand()
	{
		int pairChara = Global.g_userInfo.GetPairChara();
		string strCmd = string.Empty;
		strCmd = ((!m_bBeforeEvent) ? m_szEvent2Cmd[pairChara, m_nEventCmd] : m_szEventCmd[pairChara, m_nEventCmd]);
		m_bDrawCursor = false;
		cursor.SetActive(m_bDrawCursor);
		if (strCmd == "/*NEXT[GAME]*/")
		{
			return 0;
		}
		if (strCmd.IndexOf("/*") == -1)
		{
			ReadTalkCmd(strCmd, ref m_szName1, ref m_szTalk1);
			m_nEventCmd++;
			strCmd = (m_bBeforeEvent ? m_szEventCmd[pairChara, m_nEventCmd] : m_szEvent2Cmd[pairChara, m_nEventCmd]);
			ReadTalkCmd(strCmd, ref m_szName2, ref m_szTalk2);
			return 3;
		}
		// A word inside AC[...] marks a control line; character lines carry an empty AC[].
		if (SubString(strCmd, "AC[", "]").Length == 0)
		{
			if (!ReadCharaCmd(strCmd, ref m_nCurCmdNo, ref m_chara1, ref m_chara2))
			{
				return -1;
			}
			return 2;
		}
		string strCtrl = string.Empty;
		string bk = string.Empty;
		string bgm = string.Empty;
		ReadControlCmd(strCmd, ref strCtrl, ref bk, ref bgm);
		return 1;
	}

	/// <summary>
	/// Applies both slots. A present character gets its texture loaded from "UI/COMMON/" plus the
	/// image name and its name plate shown; fade 1 starts a fade-in, and fade 2 starts a fade-out
	/// and hides the plate. An absent slot hides both texture and plate. The texture is loaded
	/// again on every character line, even when it has not changed.
	/// </summary>
	private void SetCharacter()
	{
		if (m_chara1.exist)
		{
			character1Tex.SetActive(true);
			character1Tex.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + m_chara1.image) as Texture;
			character1Name.SetActive(true);
			if (m_chara1.fade == 1)
			{
				StartCoroutine(FadeImage(false, character1Tex.GetComponent<UITexture>()));
			}
			else if (m_chara1.fade == 2)
			{
				character1Name.SetActive(false);
				StartCoroutine(FadeImage(true, character1Tex.GetComponent<UITexture>()));
			}
		}
		else
		{
			character1Tex.SetActive(false);
			character1Name.SetActive(false);
		}
		if (m_chara2.exist)
		{
			character2Tex.SetActive(true);
			character2Name.SetActive(true);
			character2Tex.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + m_chara2.image) as Texture;
			if (m_chara2.fade == 1)
			{
				StartCoroutine(FadeImage(false, character2Tex.GetComponent<UITexture>()));
			}
			else if (m_chara2.fade == 2)
			{
				character2Name.SetActive(false);
				StartCoroutine(FadeImage(true, character2Tex.GetComponent<UITexture>()));
			}
		}
		else
		{
			character2Tex.SetActive(false);
			character2Name.SetActive(false);
		}
	}

	/// <summary>
	/// Alpha moves by twice the frame time each frame, so either fade takes about half a second.
	/// The colour stays white, so only transparency changes.
	/// </summary>
	private IEnumerator FadeImage(bool fadeAway, UITexture tex)
	{
		if (fadeAway)
		{
			for (float i = 1f; i >= 0f; i -= Time.deltaTime * 2f)
			{
				tex.color = new Color(1f, 1f, 1f, i);
				yield return null;
			}
		}
		else
		{
			for (float i = 0f; i <= 1f; i += Time.deltaTime * 2f)
			{
				tex.color = new Color(1f, 1f, 1f, i);
				yield return null;
			}
		}
	}

	/// <summary>
	/// Picks the speaker: the first slot's text if non-empty, else the second's, and moves the
	/// window to that slot's position, e.g. (0,350) when slot one speaks. If both texts are empty,
	/// the previous line's text and position stay. Name labels are written only for non-empty
	/// names. It then clears the label and starts typing.
	/// </summary>
	private void SetTalk()
	{
		if (m_szTalk1.Length > 0)
		{
			m_szTalk = m_szTalk1;
			m_nPosX = m_chara1.posX;
			m_nPosY = m_chara1.posY;
		}
		else if (m_szTalk2.Length > 0)
		{
			m_szTalk = m_szTalk2;
			m_nPosX = m_chara2.posX;
			m_nPosY = m_chara2.posY;
		}
		if (m_szName1.Length > 0)
		{
			// The name text is the label on the plate's second child.
			character1Name.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = m_szName1;
		}
		if (m_szName2.Length > 0)
		{
			character2Name.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = m_szName2;
		}
		if (eventMsgWnd.transform.localPosition.x != (float)m_nPosX || eventMsgWnd.transform.localPosition.y != (float)m_nPosY)
		{
			m_bDrawTalk = false;
		}
		eventMsgWnd.transform.localPosition = new Vector3(m_nPosX, m_nPosY, 0f);
		msgText.GetComponent<UILabel>().text = string.Empty;
		m_nTalkLen = m_szTalk.Length;
		m_nTalkCur = 0;
		m_bDrawTalk = true;
		m_bDrawCursor = true;
		cursor.SetActive(m_bDrawCursor);
		StartTimer(1);
	}

	private void UpdateBoard()
	{
	}

	/// <summary>
	/// Same as the advance key; ignored while isEnableKey is false.
	/// </summary>
	public void OnTouchDown()
	{
		if (isEnableKey)
		{
			OnCommand("ID_BTN_EVENT_NEXT");
		}
	}

	/// <summary>
	/// Shows one more character after each wait. At 0.02 s per character, a 30-character line takes
	/// at least 0.6 s. When it finishes, EndTimer(1) clears m_bAutoTalk, so the next advance reads
	/// new commands, and redraws the window.
	/// </summary>
	private IEnumerator OnTimer_Talk(float nTime)
	{
		while (m_nTalkCur < m_nTalkLen)
		{
			m_nTalkCur++;
			msgText.GetComponent<UILabel>().text = m_szTalk.Substring(0, m_nTalkCur);
			yield return new WaitForSeconds(nTime);
		}
		m_bDrawCursor = true;
		EndTimer(1);
	}

	/// <summary>
	/// Processes entries until one needs the player. It stops after the end marker (starting
	/// MyDestroy with a 1 s delay), on a parse error, or at a character line whose step exceeds
	/// m_nCmdNo. Control and talk lines never stop the loop. So one advance runs every character
	/// line of the current step plus the talk pair after them, then halts at the next step's first
	/// line.
	/// </summary>
	private void ProcCommand()
	{
		if (m_bExit)
		{
			return;
		}
		while (true)
		{
			int nCmdType = ReadCommand();
			if (nCmdType == -1)
			{
				break;
			}
			CMDTYPE cmdType = (CMDTYPE)nCmdType;
			if (cmdType == CMDTYPE.CMD_END)
			{
				StartCoroutine(MyDestroy(1f));
				break;
			}
			if (cmdType == CMDTYPE.CMD_CTRL)
			{
				m_nEventCmd++;
			}
			if (cmdType == CMDTYPE.CMD_CHARA)
			{
				if (m_nCmdNo < m_nCurCmdNo)
				{
					break;
				}
				SetCharacter();
				m_nEventCmd++;
			}
			if (cmdType == CMDTYPE.CMD_TALK)
			{
				SetTalk();
				m_nEventCmd++;
			}
		}
	}

	/// <summary>
	/// Skip button handler: plays the click animation, then runs the same exit command as the X
	/// key.
	/// </summary>
	public void OnClickSkipBtn()
	{
		if (!isEnableKey)
		{
			return;
		}
		PlayClickedAnim(btnSkip);
		OnCommand("ID_BTN_EVENT_EXIT");
	}

	/// <summary>
	/// An advance while a line is still typing shows it in full and stops the coroutine; only the
	/// following advance reads new commands, after which m_nCmdNo rises so the next step becomes
	/// eligible. Exit closes the scene after 0.5 s, skipping all remaining lines.
	/// </summary>
	public void OnCommand(string strCommand)
	{
		if (m_bAutoBlack)
		{
			return;
		}
		switch (strCommand)
		{
		case "ID_BTN_EVENT_NEXT":
			SetKeyLock();
			if (m_bAutoTalk)
			{
				m_nTalkCur = m_nTalkLen;
				msgText.GetComponent<UILabel>().text = m_szTalk;
				m_bDrawCursor = true;
				EndTimer(1);
			}
			else
			{
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
				ProcCommand();
				m_nCmdNo++;
			}
			break;
		case "ID_BTN_EVENT_EXIT":
			SetKeyLock();
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
			StartCoroutine(MyDestroy(0.5f));
			break;
		}
	}

	/// <summary>
	/// ID 1 starts the typing coroutine at 20 ms per character and keeps its handle for EndTimer.
	/// </summary>
	private void StartTimer(int nID)
	{
		int nInterval = 0;
		switch (nID)
		{
		case 1:
			nInterval = 20;
			m_bAutoTalk = true;
			cAutoTalk = StartCoroutine(OnTimer_Talk((float)nInterval * 0.001f));
			break;
		}
	}

	/// <summary>
	/// ID 1 ends typing, and IDs 2 and 3 clear m_bAutoBlack. Every case ends with DrawEventWnd, so
	/// the window matches the flags once any timer ends.
	/// </summary>
	private void EndTimer(int nID)
	{
		switch (nID)
		{
		case 1:
			m_bAutoTalk = false;
			if (cAutoTalk != null)
			{
				StopCoroutine(cAutoTalk);
			}
			break;
		case 2:
		case 3:
			m_bAutoBlack = false;
			break;
		}
		DrawEventWnd();
	}

	/// <summary>
	/// A, Return, keypad Enter or Space advances, and X skips the scene with the button's click
	/// animation; all are ignored once isEnableKey is false.
	/// </summary>
	private void Update()
	{
		if (isEnableKey)
		{
			if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Space))
			{
				OnCommand("ID_BTN_EVENT_NEXT");
			}
			else if (Input.GetKeyUp(KeyCode.X))
			{
				PlayClickedAnim(btnSkip);
				OnCommand("ID_BTN_EVENT_EXIT");
			}
		}
	}

	private void SetKeyLock()
	{
	}

	/// <summary>
	/// Waits delay seconds, then sets the widget's alpha to 0.
	/// </summary>
	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.GetComponent<UIWidget>().alpha = 0f;
	}

	/// <summary>
	/// Closes the scene. It disables input first, so no advance can start another step during the
	/// wait, and hides the message window. After delay seconds it clears the window id and sets
	/// m_bExit so ProcCommand stops. It then returns key control to the game and either starts the
	/// next match or goes back to pair setup, according to m_bStartGame.
	/// </summary>
	private IEnumerator MyDestroy(float delay = 0f)
	{
		isEnableKey = false;
		m_bDrawTalk = false;
		m_bDrawCursor = false;
		DrawEventWnd();
		yield return new WaitForSeconds(delay);
		btnSkip.SetActive(false);
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
		HidePanel(0.33f);
		m_bExit = true;
		GameRes.g_GameRes.EnableKey(true);
		if (m_bStartGame)
		{
			StartGame();
		}
		else
		{
			// The engine's pair-story flag is cleared before leaving, since no further story match
			// follows on this path.
			Game.GameEngine.m_bPairStoryGame = false;
			GotoPairSetting();
		}
	}

	/// <summary>
	/// Returns to pair setup: stops sounds, kills the replay timer and resets the time count,
	/// deactivates the board, hides the control buttons, then switches windows.
	/// </summary>
	private void GotoPairSetting()
	{
		SoundManager.m_pYomiSound.StopSoundList();
		Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TIME_REPLAY);
		Game.GameEngine.ResetTimeCount();
		Game.GameEngine.DeactiveGameBoard();
		ControlButton_Root.Instance.HideAllButtons();
		ShogiWndMgr.Instance.SwitchWindow(0, 14);
	}

	/// <summary>
	/// Activates the menu root and shows its window.
	/// </summary>
	private void GotoPMenu()
	{
		GameRes.g_GameRes.pMenu_Root.SetActive(true);
		GameRes.g_GameRes.pMenu_Root.GetComponent<PMenu_Root>().ShowWindow();
	}

	/// <summary>
	/// Resets the pair rule set to fixed values, with CPU level and all time fields at 0 and first
	/// player 2, and copies it into g_playRule; StartGame then overrides the CPU level.
	/// </summary>
	private void SetparamsToRuleSetInfo()
	{
		Global.g_ruleSetInfo.ruleset_pair.nCpuLevel = 0;
		Global.g_ruleSetInfo.ruleset_pair.nFirstPlayer = 2;
		Global.g_ruleSetInfo.ruleset_pair.nTeaihatsu = 0;
		Global.g_ruleSetInfo.ruleset_pair.n1PHaveTime = 0;
		Global.g_ruleSetInfo.ruleset_pair.n1PBoyomi = 0;
		Global.g_ruleSetInfo.ruleset_pair.n1PTimeCount = 0;
		Global.g_ruleSetInfo.ruleset_pair.n2PHaveTime = 0;
		Global.g_ruleSetInfo.ruleset_pair.n2PBoyomi = 0;
		Global.g_ruleSetInfo.ruleset_pair.n2PTimeCount = 0;
		Global.g_playRule = Global.g_ruleSetInfo.ruleset_pair;
	}

	/// <summary>
	/// Starts the next match at the partner's difficulty. Partner indices 0 to 5 map to CPU levels
	/// 1, 2, 3, 5, 6 and 9; any other index leaves the level at 0 from SetparamsToRuleSetInfo. For
	/// example, partner 3 plays at level 5.
	/// </summary>
	private void StartGame()
	{
		Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR_NEW);
		SetparamsToRuleSetInfo();
		switch (Global.g_userInfo.GetPairChara())
		{
		case 0:
			Global.g_playRule.nCpuLevel = 1;
			break;
		case 1:
			Global.g_playRule.nCpuLevel = 2;
			break;
		case 2:
			Global.g_playRule.nCpuLevel = 3;
			break;
		case 3:
			Global.g_playRule.nCpuLevel = 5;
			break;
		case 4:
			Global.g_playRule.nCpuLevel = 6;
			break;
		case 5:
			Global.g_playRule.nCpuLevel = 9;
			break;
		}
		// Pushes the chosen rules to the player info display before switching to the match window.
		PlayerInfoRootControl.ME.UpdateValueToSetting();
		ShogiWndMgr.Instance.SwitchWindow(0, 19);
	}
}
