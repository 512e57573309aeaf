/*
 * Defines the binary save records for board options, kifu moves, paused and stopped games,
 * auto-save and room data, plus static helpers that turn the engine's turn and seat state into
 * player objects. The ByteSerialize records read and write their fields in one fixed sequence,
 * with fixed string widths and fixed 410-entry move arrays, and recurse into nested records. A
 * record's byte layout is therefore its call order. The classes ending in 1 hold similar data
 * without Load or Save of their own. MM_CalcMMSetting copies the engine's play settings into
 * m_setInfo and seats m_mPlayer1 and m_mPlayer2 as up and down players, which the turn queries
 * then compare against.
 */
using static Global;
using System;
using System.IO;
using UnityEngine;
using GameExtern;
using UnityEngine.UI;

namespace Game
{
    public partial class GameEngine
    {
        /// <summary>
        /// Holds the board display settings as eight ints. The eight Read calls in Load and the
        /// eight Write calls in Save must stay in the same order, because the binary stream carries
        /// no field names and each value is read back purely by position.
        /// </summary>
        public class BOARD_OPTION : ByteSerialize
        {
            public int bShowSujiDan;                //峨悪芽井阜
            public int bKomaAnim;                   //陛驕焚函
            public int nKomaAnimFrames;             //陛驕焚函腫撹
            public int bShowLastMoveMark;           //鮫窒尺歯井阜
            public int bShowMovablePos;             //遁脆蛍図序崔
            public int bShowKiki;                   //溝繁
            public int nKomaType;                   //陛驕
            public int bRotateBoard;                //躊乞
            public BOARD_OPTION()
            {
                Reset();
            }


            /// <summary>
            /// The defaults turn animation on with 7 frames, set nKomaType to 5, and leave rotation
            /// and kiki display off. The replay animation treats animation as enabled only when
            /// both bKomaAnim and nKomaAnimFrames are nonzero.
            /// </summary>
            public override void Reset()
            {
                base.Reset();
                bShowSujiDan = 1;                //峨悪芽井阜
                bKomaAnim = 1;                   //陛驕焚函
                nKomaAnimFrames = 7;             //陛驕焚函腫撹
                bShowLastMoveMark = 1;           //鮫窒尺歯井阜
                bShowMovablePos = 1;             //遁脆蛍図序崔
                bShowKiki = 0;                   //溝繁
                nKomaType = 5;                         //陛驕
                bRotateBoard = 0;                      //躊乞
            }

            public override BinaryReader Load(BinaryReader binReader)
            {
                Read(binReader, ref bShowSujiDan);          //峨悪芽井阜
                Read(binReader, ref bKomaAnim);             //陛驕焚函
                Read(binReader, ref nKomaAnimFrames);       //陛驕焚函腫撹
                Read(binReader, ref bShowLastMoveMark);     //鮫窒尺歯井阜
                Read(binReader, ref bShowMovablePos);       //遁脆蛍図序崔
                Read(binReader, ref bShowKiki);             //溝繁
                Read(binReader, ref nKomaType);             //陛驕
                Read(binReader, ref bRotateBoard);          //躊乞
                return base.Load(binReader);
            }

            /// <summary>
            /// binWriter defaults to null and is replaced by the writer that base.Save returns.
            /// That writer is used for every field and for the closing base.Save.
            /// </summary>
            public override BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                Write(binWriter, this.bShowSujiDan);          //峨悪芽井阜
                Write(binWriter, this.bKomaAnim);             //陛驕焚函
                Write(binWriter, this.nKomaAnimFrames);       //陛驕焚函腫撹
                Write(binWriter, this.bShowLastMoveMark);     //鮫窒尺歯井阜
                Write(binWriter, this.bShowMovablePos);       //遁脆蛍図序崔
                Write(binWriter, this.bShowKiki);             //溝繁
                Write(binWriter, this.nKomaType);             //陛驕
                Write(binWriter, this.bRotateBoard);          //躊乞
                return base.Save(binWriter);
            }
        }

        /// <summary>
        /// Represents one kifu list row: six text fields and three ints. Each string goes through a
        /// fixed width argument, 20 for all but szBranch, which uses 200. Load and Save must pass
        /// the same widths in the same order, or every later field in the stream shifts.
        /// </summary>
        [System.Serializable]
        public class MOVE_ITEM : ByteSerialize
        {
            public string  szNo           ;        //柑
            public string  szWho          ;        //佼壇
            public string  szMoves        ;        //闘
            public string  szProp         ;        //據撹
            public string  szBranch       ;        //蛍図
            public string  szValue        ;
            public int     nValue         ;
            public int     nProperty      ;        //據撹
            public int     nNotGraph      ;        //嶄強


            public MOVE_ITEM()
            {
                Reset();
            }

            public override BinaryReader Load(BinaryReader binReader)
            {
                // The width is part of the layout, so changing 20 here without changing Save
                // breaks reading every later field and record.
                Read(binReader, ref this.szNo, 20);             //柑
                Read(binReader, ref this.szWho, 20);            //佼壇
                Read(binReader, ref this.szMoves, 20);          //闘
                Read(binReader, ref this.szProp, 20);           //據撹
                Read(binReader, ref this.szBranch, 200);        //蛍図
                Read(binReader, ref this.szValue, 20);
                Read(binReader, ref this.nValue);
                Read(binReader, ref this.nProperty);            //據撹
                Read(binReader, ref this.nNotGraph);            //嶄強
                return base.Load(binReader);
            }

            public override BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                Write(binWriter, this.szNo, 20);                //柑
                Write(binWriter, this.szWho, 20);               //佼壇
                Write(binWriter, this.szMoves, 20);             //闘
                Write(binWriter, this.szProp, 20);              //據撹
                Write(binWriter, this.szBranch, 200);           //蛍図
                Write(binWriter, this.szValue, 20);
                Write(binWriter, this.nValue);
                Write(binWriter, this.nProperty);               //據撹
                Write(binWriter, this.nNotGraph);               //嶄強
                return base.Save(binWriter);
            }

            /// <summary>
            /// Reset sets each string to empty rather than null, so no field is left null. Unlike
            /// BOARD_OPTION, it does not call base.Reset.
            /// </summary>
            public override void Reset()
            {
                szNo            = string.Empty;                 //柑
                szWho           = string.Empty;                 //佼壇
                szMoves         = string.Empty;                 //闘
                szProp          = string.Empty;                 //據撹
                szBranch        = string.Empty;                 //蛍図
                szValue         = string.Empty;
                nValue          = 0;
                nProperty       = 0;                            //據撹
                nNotGraph       = 0;
            }

            /// <summary>
            /// Copies all nine fields from arg. Afterwards both items share the same string
            /// instances, which cannot change because strings are immutable.
            /// </summary>
            public void SetInfo(MOVE_ITEM arg)
            {
                this.szNo           = arg.szNo         ;        //柑
                this.szWho          = arg.szWho        ;        //佼壇
                this.szMoves        = arg.szMoves      ;        //闘
                this.szProp         = arg.szProp       ;        //據撹
                this.szBranch       = arg.szBranch     ;        //蛍図
                this.szValue        = arg.szValue      ;
                this.nValue         = arg.nValue       ;
                this.nProperty      = arg.nProperty    ;        //據撹
                this.nNotGraph      = arg.nNotGraph    ;        //嶄強
            }
        }

        /// <summary>
        /// Holds five move bytes with no serialization. The constructor zeroes them, which are the
        /// values a new byte array already holds.
        /// </summary>
        [System.Serializable]
        public class MOVE_DATA1
        {
            public byte[] data = new byte[5];

            public MOVE_DATA1()
            {
                for (int i = 0; i < 5; ++i)
                {
                    data[i] = 0;
                }
            }
        };

        /// <summary>
        /// Holds five move bytes that are read and written as a single array.
        /// </summary>
        [System.Serializable]
        public class MOVE_DATA :ByteSerialize
        {
            public byte[] data = new byte[5];

            public MOVE_DATA()
            {
                Reset();
            }

            /// <summary>
            /// If the array has been set to null, Reset recreates it at five bytes, then zeroes
            /// every byte, so Reset never leaves data null.
            /// </summary>
            public override void Reset()
            {
                if(data == null)
                {
                    data = new byte[5];
                }

                this.Fill(data, (byte)0);
            }

            public override BinaryReader Load(BinaryReader binReader)
            {
                binReader = base.Load(binReader);
                Read(binReader, ref data);
                return base.Load(binReader);
            }

            public override BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                Write(binWriter, this.data);
                return base.Save(binWriter);
            }
        }

        /// <summary>
        /// Stores a full game record: header bytes, the initial position as 81 board bytes and two
        /// 8-byte hands, timing bytes, a move count, and two parallel 410-entry arrays. Load and
        /// Save always process all 410 MOVE_ITEM entries and then all 410 MOVE_DATA entries,
        /// whatever nMoves says, so the record has a fixed size.
        /// </summary>
        [System.Serializable]
        public class KIFU_DATA : ByteSerialize
        {
            public UInt32 dwCheckSum;             //誰溜
            public byte byDifficulty;            //鞭紗
            public byte byDiverCount;            //蛍図鳩方
            public byte chUpPlayer;               //斤鮫佼壇
            public byte chDownPlayer;             //和鮫佼壇
            /// <summary>
            /// This is the 9 by 9 board stored flat. The byIniBoard pair of methods reads and
            /// writes it at index 9 * x + y.
            /// </summary>
            public byte[] byIniBoardX2 = new byte[9 *9];        //兜暦
            public byte[] byIniUpDai = new byte[8];             //斤鮫丼台
            public byte[] byIniDownDai = new byte[8];           //和鮫丼台
            public byte byIniTurn;               //兜暦参伏
            public byte chUpLevel;                 //斤鮫佼壇
            public byte chDownLevel;               //和鮫佼壇
            public byte chTeai;                  //吭屎
            public byte chUpTime;                 //斤図
            public byte chDownTime;               //和図
            public byte chUpByoyomi;              //斤内核
            public byte chDownByoyomi;            //和内核
            public byte chUpKouryo;               //斤佚秋
            public byte chDownKouryo;             //和佚秋
            public byte byUnUsed;                //聾喘
            public int nMoves;                   //怎鹸蛍図鳩
            /// <summary>
            /// Both arrays are fixed at 410 entries. The loops below use Length, so changing either
            /// size changes the saved layout.
            /// </summary>
            public MOVE_ITEM[] m_MoveArray = new MOVE_ITEM[410];
            public MOVE_DATA[] moveData = new MOVE_DATA[410];   

            public KIFU_DATA()
            {
                Reset();
            }

            public override BinaryReader Load(BinaryReader binReader)
            {
                Read(binReader, ref dwCheckSum);            //誰溜
                Read(binReader, ref byDifficulty);          //鞭紗
                Read(binReader, ref byDiverCount);          //怎鹸蛍図鳩
                Read(binReader, ref chUpPlayer);            //斤鮫佼壇
                Read(binReader, ref chDownPlayer);          //和鮫佼壇
                Read(binReader, ref byIniBoardX2);          //兜暦
                Read(binReader, ref byIniUpDai);            //斤鮫丼台
                Read(binReader, ref byIniDownDai);          //和鮫丼台
                Read(binReader, ref byIniTurn);             //兜暦参伏
                Read(binReader, ref chUpLevel);             //斤鮫佼壇
                Read(binReader, ref chDownLevel);           //和鮫佼壇
                Read(binReader, ref chTeai);                //吭屎
                Read(binReader, ref chUpTime);              //斤図
                Read(binReader, ref chDownTime);            //和図
                Read(binReader, ref chUpByoyomi);           //斤内核
                Read(binReader, ref chDownByoyomi);         //和内核
                Read(binReader, ref chUpKouryo);            //斤佚秋
                Read(binReader, ref chDownKouryo);          //和佚秋
                Read(binReader, ref byUnUsed);              //聾喘
                Read(binReader, ref nMoves);                //怎鹸蛍図鳩

                // Missing entries are created before loading, so the array can be read into
                // whether or not it has been filled.
                for (int i = 0; i < m_MoveArray.Length; ++i)
                {
                    if(m_MoveArray[i] == null)
                    {
                        m_MoveArray[i] = new MOVE_ITEM();
                    }
                    m_MoveArray[i].Load(binReader);
                }

                for (int i = 0; i < moveData.Length; ++i)
                {
                    if (moveData[i] == null)
                    {
                        moveData[i] = new MOVE_DATA();
                    }
                    moveData[i].Load(binReader);
                }

                return base.Load(binReader);
            }

            public override BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                Write(binWriter, this.dwCheckSum);        //誰溜
                Write(binWriter, this.byDifficulty);        //鞭紗
                Write(binWriter, this.byDiverCount);        //怎鹸蛍図鳩
                Write(binWriter, this.chUpPlayer);          //斤鮫佼壇
                Write(binWriter, this.chDownPlayer);        //和鮫佼壇

                Write(binWriter, this.byIniBoardX2);        //兜暦
                Write(binWriter, this.byIniUpDai);          //斤鮫丼台
                Write(binWriter, this.byIniDownDai);        //和鮫丼台

                Write(binWriter, this.byIniTurn);           //兜暦参伏
                Write(binWriter, this.chUpLevel);           //斤鮫佼壇
                Write(binWriter, this.chDownLevel);         //和鮫佼壇
                Write(binWriter, this.chTeai);              //吭屎
                Write(binWriter, this.chUpTime);            //斤図
                Write(binWriter, this.chDownTime);          //和図
                Write(binWriter, this.chUpByoyomi);         //斤内核
                Write(binWriter, this.chDownByoyomi);       //和内核
                Write(binWriter, this.chUpKouryo);          //斤佚秋
                Write(binWriter, this.chDownKouryo);        //和佚秋
                Write(binWriter, this.byUnUsed);            //聾喘
                Write(binWriter, this.nMoves);              //怎鹸蛍図鳩

                // Save also fills null entries with new items before writing. Saving therefore
                // changes the object and writes blank entries in place of missing ones.
                for (int i = 0; i < m_MoveArray.Length; ++i)
                {
                    if (m_MoveArray[i] == null)
                    {
                        m_MoveArray[i] = new MOVE_ITEM();
                    }
                    m_MoveArray[i].Save(binWriter);
                }

                for (int i = 0; i < moveData.Length; ++i)
                {
                    if (moveData[i] == null)
                    {
                        moveData[i] = new MOVE_DATA();
                    }
                    moveData[i].Save(binWriter);
                }
                return base.Save(binWriter);
            }

            /// <summary>
            /// Example: x = 2 and y = 3 read index 21. x and y in 0..8 cover indices 0 to 80, and
            /// any computed index outside that range throws IndexOutOfRangeException.
            /// </summary>
            public byte byIniBoard(int x, int y)
            {
                return byIniBoardX2[9 * x + y];
            }

            public void byIniBoard(int x, int y, byte value)
            {
                byIniBoardX2[9 * x + y] = value;
            }

            /// <summary>
            /// Reset clears every scalar and replaces all 410 entries of both arrays with new
            /// objects. It leaves byIniBoardX2, byIniUpDai and byIniDownDai as they are.
            /// </summary>
            public override void Reset()
            {
                dwCheckSum = 0;            //誰溜
                byDifficulty = 0;        //鞭紗
                byDiverCount = 0;        //怎鹸蛍図鳩
                chUpPlayer = 0;          //斤鮫佼壇
                chDownPlayer = 0;        //和鮫佼壇

                byIniTurn = 0;           //兜暦参伏
                chUpLevel = 0;           //斤鮫佼壇
                chDownLevel = 0;         //和鮫佼壇
                chTeai = 0;              //吭屎
                chUpTime = 0;            //斤図
                chDownTime = 0;          //和図
                chUpByoyomi = 0;         //斤内核
                chDownByoyomi = 0;       //和内核
                chUpKouryo = 0;          //斤佚秋
                chDownKouryo = 0;        //和佚秋
                byUnUsed = 0;            //聾喘
                nMoves = 0;              //怎鹸蛍図鳩

                for (int i = 0; i < m_MoveArray.Length; ++i)
                {
                    m_MoveArray[i] = new MOVE_ITEM();
                }

                for (int i = 0; i < moveData.Length; ++i)
                {
                    moveData[i] = new MOVE_DATA();
                }
            }
        };


        /// <summary>
        /// A counterpart of KIFU_PAUSE_DATA with the same header fields and MOVE_DATA1 entries, and
        /// no Load or Save of its own.
        /// </summary>
        [System.Serializable]
        public class KIFU_PAUSE_DATA1
        {
            public UInt32 dwCheckSum;             //誰溜
            public byte byDifficulty;            //鞭紗
            public byte byDiverCount;            //蛍図鳩方
            public byte chUpPlayer;               //斤鮫佼壇
            public byte chDownPlayer;             //和鮫佼壇
            public byte[] byIniBoardX2 = new byte[9 *9];        //兜暦
            public byte[] byIniUpDai = new byte[8];             //斤鮫丼台
            public byte[] byIniDownDai = new byte[8];           //和鮫丼台
            public byte byIniTurn;               //兜暦参伏
            public byte chUpLevel;                 //斤鮫佼壇
            public byte chDownLevel;               //和鮫佼壇
            public byte chTeai;                  //吭屎
            public byte chUpTime;                 //斤図
            public byte chDownTime;               //和図
            public byte chUpByoyomi;              //斤内核
            public byte chDownByoyomi;            //和内核
            public byte chUpKouryo;               //斤佚秋
            public byte chDownKouryo;             //和佚秋
            public byte byUnUsed;                //聾喘
            public int nMoves;                   //怎鹸蛍図鳩
            public MOVE_DATA1[] moveData = new MOVE_DATA1[410];   

            public KIFU_PAUSE_DATA1()
            {
                Reset();
            }

            public void Reset()
            {
                dwCheckSum = 0;            //誰溜
                byDifficulty = 0;        //鞭紗
                byDiverCount = 0;        //怎鹸蛍図鳩
                chUpPlayer = 0;          //斤鮫佼壇
                chDownPlayer = 0;        //和鮫佼壇

                byIniTurn = 0;           //兜暦参伏
                chUpLevel = 0;           //斤鮫佼壇
                chDownLevel = 0;         //和鮫佼壇
                chTeai = 0;              //吭屎
                chUpTime = 0;            //斤図
                chDownTime = 0;          //和図
                chUpByoyomi = 0;         //斤内核
                chDownByoyomi = 0;       //和内核
                chUpKouryo = 0;          //斤佚秋
                chDownKouryo = 0;        //和佚秋
                byUnUsed = 0;            //聾喘
                nMoves = 0;              //怎鹸蛍図鳩

                // Only the first MAX_SAVE_KIFU_SIZE slots of the 410-slot array are filled here.
                for (int i = 0; i < MAX_SAVE_KIFU_SIZE; ++i)
                {
                    moveData[i] = new MOVE_DATA1();
                }
            }
        };

        /// <summary>
        /// Has the same header and initial position as KIFU_DATA, but only the 410 MOVE_DATA
        /// entries and no MOVE_ITEM list. Load calls base.Load before and after its fields,
        /// mirroring Save, so the field block sits between two base blocks in the stream.
        /// </summary>
        [System.Serializable]
        public class KIFU_PAUSE_DATA :ByteSerialize
        {
            public UInt32 dwCheckSum;             //誰溜
            public byte byDifficulty;            //鞭紗
            public byte byDiverCount;            //蛍図鳩方
            public byte chUpPlayer;               //斤鮫佼壇
            public byte chDownPlayer;             //和鮫佼壇
            public byte[] byIniBoardX2 = new byte[9 *9];        //兜暦
            public byte[] byIniUpDai = new byte[8];             //斤鮫丼台
            public byte[] byIniDownDai = new byte[8];           //和鮫丼台
            public byte byIniTurn;               //兜暦参伏
            public byte chUpLevel;                 //斤鮫佼壇
            public byte chDownLevel;               //和鮫佼壇
            public byte chTeai;                  //吭屎
            public byte chUpTime;                 //斤図
            public byte chDownTime;               //和図
            public byte chUpByoyomi;              //斤内核
            public byte chDownByoyomi;            //和内核
            public byte chUpKouryo;               //斤佚秋
            public byte chDownKouryo;             //和佚秋
            public byte byUnUsed;                //聾喘
            public int nMoves;                   //怎鹸蛍図鳩
            public MOVE_DATA[] moveData = new MOVE_DATA[410];   

            public KIFU_PAUSE_DATA()
            {
                Reset();
            }

            public override BinaryReader Load(BinaryReader binReader)
            {
                binReader = base.Load(binReader);
                Read(binReader, ref dwCheckSum);            //誰溜
                Read(binReader, ref byDifficulty);          //鞭紗
                Read(binReader, ref byDiverCount);          //怎鹸蛍図鳩
                Read(binReader, ref chUpPlayer);            //斤鮫佼壇
                Read(binReader, ref chDownPlayer);          //和鮫佼壇
                Read(binReader, ref byIniBoardX2);          //兜暦
                Read(binReader, ref byIniUpDai);            //斤鮫丼台
                Read(binReader, ref byIniDownDai);          //和鮫丼台
                Read(binReader, ref byIniTurn);             //兜暦参伏
                Read(binReader, ref chUpLevel);             //斤鮫佼壇
                Read(binReader, ref chDownLevel);           //和鮫佼壇
                Read(binReader, ref chTeai);                //吭屎
                Read(binReader, ref chUpTime);              //斤図
                Read(binReader, ref chDownTime);            //和図
                Read(binReader, ref chUpByoyomi);           //斤内核
                Read(binReader, ref chDownByoyomi);         //和内核
                Read(binReader, ref chUpKouryo);            //斤佚秋
                Read(binReader, ref chDownKouryo);          //和佚秋
                Read(binReader, ref byUnUsed);              //聾喘
                Read(binReader, ref nMoves);                //怎鹸蛍図鳩

                // Entries are created on demand because Reset does not fill moveData. A freshly
                // constructed object has all 410 slots null until Load or Save runs.
                for (int i = 0; i < moveData.Length; ++i)
                {
                    if (moveData[i] == null)
                    {
                        moveData[i] = new MOVE_DATA();
                    }
                    moveData[i].Load(binReader);
                }

                return base.Load(binReader);
            }

            public override BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                Write(binWriter, this.dwCheckSum);        //誰溜
                Write(binWriter, this.byDifficulty);        //鞭紗
                Write(binWriter, this.byDiverCount);        //怎鹸蛍図鳩
                Write(binWriter, this.chUpPlayer);          //斤鮫佼壇
                Write(binWriter, this.chDownPlayer);        //和鮫佼壇

                Write(binWriter, this.byIniBoardX2);        //兜暦
                Write(binWriter, this.byIniUpDai);          //斤鮫丼台
                Write(binWriter, this.byIniDownDai);        //和鮫丼台

                Write(binWriter, this.byIniTurn);           //兜暦参伏
                Write(binWriter, this.chUpLevel);           //斤鮫佼壇
                Write(binWriter, this.chDownLevel);         //和鮫佼壇
                Write(binWriter, this.chTeai);              //吭屎
                Write(binWriter, this.chUpTime);            //斤図
                Write(binWriter, this.chDownTime);          //和図
                Write(binWriter, this.chUpByoyomi);         //斤内核
                Write(binWriter, this.chDownByoyomi);       //和内核
                Write(binWriter, this.chUpKouryo);          //斤佚秋
                Write(binWriter, this.chDownKouryo);        //和佚秋
                Write(binWriter, this.byUnUsed);            //聾喘
                Write(binWriter, this.nMoves);              //怎鹸蛍図鳩

                for (int i = 0; i < moveData.Length; ++i)
                {
                    if (moveData[i] == null)
                    {
                        moveData[i] = new MOVE_DATA();
                    }
                    moveData[i].Save(binWriter);
                }
                return base.Save(binWriter);
            }

            /// <summary>
            /// Uses the same 9 * x + y indexing as KIFU_DATA.byIniBoard.
            /// </summary>
            public byte byIniBoard(int x, int y)
            {
                return byIniBoardX2[9 * x + y];
            }

            public void byIniBoard(int x, int y, byte value)
            {
                byIniBoardX2[9 * x + y] = value;
            }

            /// <summary>
            /// Clears the scalars and calls base.Reset last. The board, the hand arrays and the
            /// move entries are left unchanged.
            /// </summary>
            public override void Reset()
            {
                dwCheckSum = 0;            //誰溜
                byDifficulty = 0;        //鞭紗
                byDiverCount = 0;        //怎鹸蛍図鳩
                chUpPlayer = 0;          //斤鮫佼壇
                chDownPlayer = 0;        //和鮫佼壇

                byIniTurn = 0;           //兜暦参伏
                chUpLevel = 0;           //斤鮫佼壇
                chDownLevel = 0;         //和鮫佼壇
                chTeai = 0;              //吭屎
                chUpTime = 0;            //斤図
                chDownTime = 0;          //和図
                chUpByoyomi = 0;         //斤内核
                chDownByoyomi = 0;       //和内核
                chUpKouryo = 0;          //斤佚秋
                chDownKouryo = 0;        //和佚秋
                byUnUsed = 0;            //聾喘
                nMoves = 0;              //怎鹸蛍図鳩
                base.Reset();
            }
        };

        /// <summary>
        /// Captures a stopped game: the rule set, game mode, first-move result, three flags, a
        /// random value and the full KIFU_DATA. The stream order is m_rule, the two enums as ints,
        /// the four ints, then the kifu record. Save writes that sequence after its opening base
        /// block.
        /// </summary>
        public class GAME_STOP_DATA : ByteSerialize
        {
            public Global.GAME_MODE m_gameMode;                             //倍坪乂亜伏
            public MM_SENTE m_furikomaResult;           //攻兪
            public int m_fNoMata;                       //双垂湊藻脅嬬
            public int m_fNoHint;                       //匯殴延撞
            public int m_fNo3Mode;                      //3楚姥僕冣坿
            public int m_nJongjokRand;                  //僕冣坿函楚
            public StRuleSetInfo m_rule = new StRuleSetInfo();
            public KIFU_DATA m_kifuData = new KIFU_DATA();

            public GAME_STOP_DATA()
            {
                this.Reset();
            }

            public override BinaryReader Load(BinaryReader binReader)
            {
                m_rule.Load(binReader);
                // The enums travel as ints through one reused local, so the game mode must come
                // before the first-move result in the stream. A C# enum cast does not check its
                // value, so an unknown int becomes an unnamed enum value.
                int typeConvert = 0;
                Read(binReader, ref typeConvert);
                m_gameMode = (Global.GAME_MODE)typeConvert;                        //倍坪乂亜伏
                Read(binReader, ref typeConvert);
                m_furikomaResult = (MM_SENTE)typeConvert;      //攻兪
                Read(binReader, ref m_fNoMata);                  //双垂湊藻脅嬬
                Read(binReader, ref m_fNoHint);                  //匯殴延撞
                Read(binReader, ref m_fNo3Mode);             //3楚姥僕冣坿
                Read(binReader, ref m_nJongjokRand);             //僕冣坿函楚
                m_kifuData.Load(binReader);                    //怎鹸佚字方
                return base.Load(binReader);
            }

            public override BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                m_rule.Save(binWriter);
                Write(binWriter, (int)m_gameMode);                        //倍坪乂亜伏
                Write(binWriter, (int)m_furikomaResult);      //攻兪
                Write(binWriter, this.m_fNoMata);                  //双垂湊藻脅嬬
                Write(binWriter, this.m_fNoHint);                  //匯殴延撞
                Write(binWriter, this.m_fNo3Mode);             //3楚姥僕冣坿
                Write(binWriter, this.m_nJongjokRand);             //僕冣坿函楚
                m_kifuData.Save(binWriter);                    //怎鹸佚字方
                return base.Save(binWriter);
            }

            /// <summary>
            /// Reset sets the three flags to 1 and m_nJongjokRand to -1. It leaves m_rule and
            /// m_kifuData as they are.
            /// </summary>
            public override void Reset()
            {
                m_gameMode = Global.GAME_MODE.GAME_MODE_NONE;                        //倍坪乂亜伏
                m_furikomaResult = MM_SENTE.MM_FURIKOMA;      //攻兪
                m_fNoMata = 1;                  //双垂湊藻脅嬬
                m_fNoHint = 1;                  //匯殴延撞
                m_fNo3Mode = 1;             //3楚姥僕冣坿
                m_nJongjokRand = -1;             //僕冣坿函楚
            }
        }

        /// <summary>
        /// A pause snapshot built around a KIFU_PAUSE_DATA. It defines no Load, Save or Reset of
        /// its own, so serializing it does only what ByteSerialize does. m_rule and m_kifuData stay
        /// null until something assigns them.
        /// </summary>
        [System.Serializable]
        public class GAME_PAUSE_DATA :ByteSerialize
        {
            public StRuleSetInfo m_rule;
            public GAME_MODE m_gameMode;                        //倍坪乂亜伏
            public MM_SENTE m_furikomaResult;      //攻兪
            public int m_fNoMata;                  //双垂湊藻脅嬬
            public int m_fNoHint;                  //匯殴延撞
            public int m_fNo3Mode;             //3楚姥僕冣坿
            public int m_nJongjokRand;             //僕冣坿函楚
            public KIFU_PAUSE_DATA m_kifuData;                    //怎鹸佚字方
        }

        /// <summary>
        /// A counterpart that creates its rule set and pause record up front through field
        /// initializers.
        /// </summary>
        [System.Serializable]
        public class GAME_PAUSE_DATA1
        {
            public GAME_MODE m_gameMode;                        //倍坪乂亜伏
            public MM_SENTE m_furikomaResult;      //攻兪
            public int m_fNoMata;                  //双垂湊藻脅嬬
            public int m_fNoHint;                  //匯殴延撞
            public int m_fNo3Mode;             //3楚姥僕冣坿
            public int m_nJongjokRand;             //僕冣坿函楚
            public StRuleSetInfo1 m_rule = new StRuleSetInfo1();
            public KIFU_PAUSE_DATA1 m_kifuData = new KIFU_PAUSE_DATA1();
        }


        /// <summary>
        /// The top-level auto-save record: player name, rule sets, rating, options, user info, two
        /// pause flags and two GAME_PAUSE_DATA slots.
        /// </summary>
        [System.Serializable]
        public class AUTO_SAVE_DATA : ByteSerialize
        {
            public String m_chPlayerName;
            public StRuleSetInfos m_InfoRule = new StRuleSetInfos();
            public StRatingInfo m_infoRating = new StRatingInfo();
            public StOptionSetInfo m_option = new StOptionSetInfo();
            public StUserInfo m_infoUser = new StUserInfo();
            public int[] m_bPauseData = new int[2];
            public GAME_PAUSE_DATA[] m_kifuPause = new GAME_PAUSE_DATA[2];

            public AUTO_SAVE_DATA()
            {
                this.Reset();
            }

            /// <summary>
            /// Reset builds every sub-object anew instead of resetting it in place. References
            /// taken before a Reset keep pointing at the old objects.
            /// </summary>
            public override void Reset()
            {
                // A fresh record starts with the player name SZ_PLAYER.
                m_chPlayerName = SZ_PLAYER;
                m_InfoRule = new StRuleSetInfos();
                m_infoRating = new StRatingInfo();
                m_option = new StOptionSetInfo();
                m_infoUser = new StUserInfo();
                Fill(m_bPauseData, 0);
                for (int i = 0; i < m_kifuPause.Length; ++i)
                {
                    m_kifuPause[i] = new GAME_PAUSE_DATA();
                }
            }

            /// <summary>
            /// The stream order is: base block, name at width 22, the four sub-records in this
            /// order, the two-int pause array, then base block. Save writes the same order, so the
            /// two methods must change together.
            /// </summary>
            public override BinaryReader Load(BinaryReader binReader)
            {
                binReader = base.Load(binReader);
                Read(binReader, ref m_chPlayerName, 22);
                m_InfoRule.Load(binReader);
                m_infoRating.Load(binReader);
                m_option.Load(binReader);
                m_infoUser.Load(binReader);
                Read(binReader, ref m_bPauseData);
                return base.Load(binReader);
            }

            public override BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                Write(binWriter, m_chPlayerName, 22);
                m_InfoRule.Save(binWriter);
                m_infoRating.Save(binWriter);
                m_option.Save(binWriter);
                m_infoUser.Save(binWriter);
                Write(binWriter, m_bPauseData);
                return base.Save(binWriter);
            }
        }

        public partial class ROOM_DATA : ByteSerialize
        {
            public UInt32   dwCheckSum          ;       //誰溜
            public byte     byIniTurn           ;       //兜暦参伏
            public byte[]	byIniBoardX2 = new byte[9*9];      //兜暦
            public byte[]	byIniUpDai = new byte[8];           //斤鮫丼台
            public byte[]	byIniDownDai = new byte[8]; //和鮫丼台
            public byte[]   byNoUse = new byte[2];//聾喘
            public int      nMoves              ;       //怎鹸蛍図鳩

            public MOVE_DATA[] moveData = new MOVE_DATA[410]; 

            public ROOM_DATA() 
            {
                Reset();
            }

            /// <summary>
            /// The stream order differs from the declaration order: checksum, board, both hands,
            /// byIniTurn, the two byNoUse bytes, the move count, then all 410 move entries. Only
            /// one base block follows the fields.
            /// </summary>
            public override BinaryReader Load(BinaryReader binReader)
            {
                Read(binReader, ref this.dwCheckSum);        //誰溜
                Read(binReader, ref this.byIniBoardX2);      //兜暦
                Read(binReader, ref this.byIniUpDai);        //斤鮫丼台
                Read(binReader, ref this.byIniDownDai);      //和鮫丼台
                Read(binReader, ref this.byIniTurn);         //兜暦参伏
                Read(binReader, ref this.byNoUse);           //聾喘
                Read(binReader, ref this.nMoves);            //怎鹸蛍図鳩
                for (int i = 0; i < moveData.Length; ++i)
                {
                    if (moveData[i] == null)
                    {
                        moveData[i] = new MOVE_DATA();
                    }
                    moveData[i].Load(binReader);
                }
                return base.Load(binReader);
            }
        };

        /// <summary>
        /// Returns the up player when the engine turn equals SS_UP, and the down player for any
        /// other value. Both references are assigned in MM_CalcMMSetting, so that must run first.
        /// </summary>
        public static SHOGI_PLAYER_INFO MM_GetTurnPlayer()
        {
            int turn = ShogiDXLib.DoSS_GetTurn();
            if (turn == SS_UP)
            {
                return m_mUpPlayer;
            }
            return m_mDownPlayer;
        }

        /// <summary>
        /// Assigns m_setInfo to the caller's variable.
        /// </summary>
        public static void MM_GetPlayInfo(ref SHOGI_PLAY_SETTING pPlaySetting)
        {
            pPlaySetting = m_setInfo;
        }

        /// <summary>
        /// A shortcut that calls the static overload with bIsMe1P set to 1.
        /// </summary>
        public void MM_CalcMMSetting(int nFirstPlayer)
        {
            MM_CalcMMSetting(nFirstPlayer, 1);
        }


        /// <summary>
        /// Rebuilds the seating from the engine's play info. nFirstPlayer becomes 0 or 1 unless
        /// both player types are 0. It is inverted when the user is not player 1, and inverted
        /// again before storing for any setting other than SS_TEAIHATU_HIRATE. fp repeats that last
        /// inversion, so for 0 and 1 it equals the value before it. Example: nDownPlayer 0,
        /// nUpPlayer nonzero, bIsMe1P 0, non-HIRATE gives 0 → 1 → stored 0, and fp is 1.
        /// </summary>
        public static void MM_CalcMMSetting(int nFirstPlayer, int bIsMe1P)
        {
            PLAY_SETTING playSetting = new PLAY_SETTING();

            ShogiDXLib.DoSS_GetPlayInfo(playSetting);
            m_setInfo.nTeaiHatu = playSetting.nTeaiHatu;
            m_setInfo.nWho = playSetting.nWho;
            m_setInfo.nPlayToEnd = playSetting.nPlayToEnd;
            m_setInfo.nUseJoseki = playSetting.nUseJoseki;
            m_setInfo.nPatternUse = playSetting.nPatternUse;
            m_setInfo.nViewJongJok = playSetting.nViewJongJok;
            m_setInfo.nViewKiki = playSetting.nViewKiki;
            m_setInfo.nRandomize = playSetting.nRandomize;
            // With both player types 0, the passed nFirstPlayer is kept. A zero down type selects
            // 0, a zero up type selects 1, and two nonzero types select 0.
            if (playSetting.nDownPlayer == 0 && playSetting.nUpPlayer == 0)
            {

            }
            else if (playSetting.nDownPlayer == 0)//瞥旋
            {
                nFirstPlayer = 0;
            }
            else if (playSetting.nUpPlayer == 0)
            {
                nFirstPlayer = 1;
            }
            else
            {
                nFirstPlayer = 0;
            }

            if (bIsMe1P == 0)
            {
                nFirstPlayer = 1 - nFirstPlayer;
            }

            // Only 0 and 1 are swapped; any other value, such as 2, passes through unchanged.
            if (playSetting.nTeaiHatu != SS_TEAIHATU_HIRATE)
            {
                if (nFirstPlayer == 0)
                {
                    nFirstPlayer = 1;
                }
                else if (nFirstPlayer == 1)
                {
                    nFirstPlayer = 0;
                }
            }
            m_setInfo.nFirstPlayer = nFirstPlayer;

            int fp = m_setInfo.nFirstPlayer;

            if (m_setInfo.nTeaiHatu != SS_TEAIHATU_HIRATE)
            {
                if (fp == 0)
                {
                    fp = 1;
                }
                else if (fp == 1)
                {
                    fp = 0;
                }
            }

            // Seating follows fp: only 1 puts player 1 up. 0, 2 and any other value put player 2
            // up and player 1 down.
            switch (fp)
            {
                case 0:
                    {
                        m_mUpPlayer = m_mPlayer2;
                        m_mDownPlayer = m_mPlayer1;
                        break;
                    }
                case 1:
                    {
                        m_mUpPlayer = m_mPlayer1;
                        m_mDownPlayer = m_mPlayer2;
                        break;
                    }
                case 2:
                    {
                        m_mUpPlayer = m_mPlayer2;
                        m_mDownPlayer = m_mPlayer1;
                        break;
                    }
                default:
                    {
                        m_mUpPlayer = m_mPlayer2;
                        m_mDownPlayer = m_mPlayer1;
                        break;
                    }
            }

            // m_nSenGoTe follows the stored nFirstPlayer, not fp. A value of 1 gives player 1 the
            // value 1 and player 2 the value 0. A value of 2 gives both 2. 0 or any other value
            // gives player 1 the value 0 and player 2 the value 1.
            switch (m_setInfo.nFirstPlayer)
            {
                case 0:
                    {
                        m_mPlayer1.m_nSenGoTe = 0;
                        m_mPlayer2.m_nSenGoTe = 1;
                        break;
                    }
                case 1:
                    {
                        m_mPlayer1.m_nSenGoTe = 1;
                        m_mPlayer2.m_nSenGoTe = 0;
                        break;
                    }
                case 2:
                    {
                        m_mPlayer1.m_nSenGoTe = 2;
                        m_mPlayer2.m_nSenGoTe = 2;
                        break;
                    }
                default:
                    {
                        m_mPlayer1.m_nSenGoTe = 0;
                        m_mPlayer2.m_nSenGoTe = 1;
                        break;
                    }
            }

            m_mUpPlayer.m_nPlayerType = playSetting.nUpPlayer;
            m_mUpPlayer.m_nPlayerLevel = playSetting.nUpLevel;

            // A non-negative time is multiplied by 60, so 10 becomes 600. A negative value is kept
            // as is, so -1 stays -1.
            if (playSetting.nUpTime < 0)
            {
                m_mUpPlayer.m_cMainTime = playSetting.nUpTime;
            }
            else
            {
                m_mUpPlayer.m_cMainTime = playSetting.nUpTime * 60;
            }
            m_mUpPlayer.m_cByoyomi = playSetting.nUpByoyomi;
            m_mUpPlayer.m_cKouryoCount = playSetting.nUpKouryo;
            m_mUpPlayer.m_cTimeSet = playSetting.nUpTimeSet;
            // Each new setting restarts the remaining count at the configured count.
            m_mUpPlayer.m_nRemainKouryoCount = playSetting.nUpKouryo;


            m_mDownPlayer.m_nPlayerType = playSetting.nDownPlayer;
            m_mDownPlayer.m_nPlayerLevel = playSetting.nDownLevel;

            if (playSetting.nDownTime < 0)
            {
                m_mDownPlayer.m_cMainTime = playSetting.nDownTime;
            }
            else
            {
                m_mDownPlayer.m_cMainTime = playSetting.nDownTime * 60;
            }
            m_mDownPlayer.m_cByoyomi = playSetting.nDownByoyomi;
            m_mDownPlayer.m_cKouryoCount = playSetting.nDownKouryo;
            m_mDownPlayer.m_cTimeSet = playSetting.nDownTimeSet;
            m_mDownPlayer.m_nRemainKouryoCount = playSetting.nDownKouryo;

            // m_bIsMe1P is stored last. MM_IsMyTurn reads it together with the seating assigned
            // above.
            m_bIsMe1P = bIsMe1P;
        }

        public static int MM_GetFirstPlayer()
        {
            return m_setInfo.nFirstPlayer;
        }

        public void MM_SetFirstPlayer(int nFirstPlayer)
        {
            m_setInfo.nFirstPlayer = nFirstPlayer;
        }

        /// <summary>
        /// Returns 1 when both player types are 0, whatever the turn. Otherwise it returns 1 only
        /// when the turn player is the user's seat: player 1 when m_bIsMe1P is nonzero, player 2
        /// when it is 0.
        /// </summary>
        public static int MM_IsMyTurn()
        {
            if (m_mPlayer1.m_nPlayerType == m_mPlayer2.m_nPlayerType && m_mPlayer1.m_nPlayerType == 0)
            {
                return 1;
            }

            if ((MM_GetTurnPlayer() == m_mPlayer1 && m_bIsMe1P != 0) || (MM_GetTurnPlayer() == m_mPlayer2 && m_bIsMe1P == 0))
            {
                return 1;
            }
            return 0;
        }

        public static MM_TURN_UPDOWN MM_GetTurn_Updown()
        {
            // Any engine turn other than SS_UP reports down.
            int turn = ShogiDXLib.DoSS_GetTurn();

            if (turn == SS_UP)
            {
                return MM_TURN_UPDOWN.MM_TURN_UP;
            }
            else
            {
                return MM_TURN_UPDOWN.MM_TURN_DOWN;
            }
        }

        /// <summary>
        /// Chooses by engine turn, then reports 1P when m_Player1 equals m_pUpPlayer on the up turn
        /// or m_pDownPlayer on the down turn, and 2P otherwise.
        /// </summary>
        public static MM_TURN_1P2P MM_GetTurn_1P2P()
        {
            MM_TURN_1P2P ret;

            if (MM_GetTurn_Updown() == MM_TURN_UPDOWN.MM_TURN_UP)
            {
                if (m_Player1 == m_pUpPlayer)
                {
                    ret = MM_TURN_1P2P.MM_TURN_1P;
                }
                else
                {
                    ret = MM_TURN_1P2P.MM_TURN_2P;
                }
            }
            else
            {
                if (m_Player1 == m_pDownPlayer)
                {
                    ret = MM_TURN_1P2P.MM_TURN_1P;
                }
                else
                {
                    ret = MM_TURN_1P2P.MM_TURN_2P;
                }
            }

            return ret;
        }

        /// <summary>
        /// Top means the up side on an unrotated board or the down side on a rotated one. Every
        /// other combination, including a turn that is neither, reports bottom.
        /// </summary>
        public static MM_TURN_TOPBOTTOM MM_GetTurn_TopBottom()
        {
            int turn = ShogiDXLib.DoSS_GetTurn();
            int rotated = ShogiDXLib.DoSS_IsRotated();

            if ((turn == SS_UP && rotated == 0) || (turn == SS_DOWN && rotated != 0))
            {
                return MM_TURN_TOPBOTTOM.MM_TURN_TOP;
            }
            return MM_TURN_TOPBOTTOM.MM_TURN_BOTTOM;
        }

        /// <summary>
        /// Engine values 0, 1 and 2 map to human, computer and network. Any other value keeps the
        /// human default.
        /// </summary>
        public static MM_PLAYER MM_GetCurrentPlayer()
        {
            int cp = ShogiDXLib.DoSS_GetCurrentPlayer();

            MM_PLAYER player = MM_PLAYER.MM_PLAYER_HUMAN;

            switch (cp)
            {
                case 0: { player = MM_PLAYER.MM_PLAYER_HUMAN; break; }
                case 1: { player = MM_PLAYER.MM_PLAYER_COM; break; }
                case 2: { player = MM_PLAYER.MM_PLAYER_NET; break; }
            }

            return player;
        }

        /// <summary>
        /// When DoSS_IsRotated returns exactly 1, SS_UP + SS_DOWN - n swaps the two turn values, so
        /// SS_UP becomes SS_DOWN and back. The result is then compared with the seats. Any turn
        /// other than SS_UP counts as the down side.
        /// </summary>
        public static MM_TURN_1P2P MM_GetContinueOtePlayer_1P2P()
        {
            int bPlayer1;
            int nOuteTurn = ShogiDXLib.DoSS_GetContinueOuteTurn();

            if (ShogiDXLib.DoSS_IsRotated() == 1)
            {
                nOuteTurn = SS_UP + SS_DOWN - nOuteTurn;
            }

            if (nOuteTurn == SS_UP)
            {
                if (m_mUpPlayer == m_mPlayer1)
                {
                    bPlayer1 = 1;
                }
                else
                {
                    bPlayer1 = 0;
                }
            }
            else
            {
                if (m_mDownPlayer == m_mPlayer1)
                {
                    bPlayer1 = 1;
                }
                else
                {
                    bPlayer1 = 0;
                }
            }

            if (bPlayer1 == 1)
            {
                return MM_TURN_1P2P.MM_TURN_1P;
            }
            return MM_TURN_1P2P.MM_TURN_2P;
        }

        /// <summary>
        /// Returns 1 for SS_TEAIHATU_HIRATE and 0 for any other setting.
        /// </summary>
        public static int MM_IsHirate()
        {
            if (m_setInfo.nTeaiHatu == SS_TEAIHATU_HIRATE)
            {
                return 1;
            }
            return 0;
        }

        public static void MM_SetTurn(int nTurn)
        {
            ShogiDXLib.DoSS_SetTurn(nTurn);
        }

        public static void MM_SetIniTurn(int nIniTurn)
        {
            ShogiDXLib.DoSS_SetIniTurn(nIniTurn);
        }

        public static void MM_SetOtherMoving(int bOtherMoving)
        {
            m_bOtherMoving = bOtherMoving;
        }

        public static int MM_IsOtherMoving()
        {
            return m_bOtherMoving;
        }

        /// <summary>
        /// Groups positions by pos % 4. Remainders 0 and 1 give the human or first computer entry,
        /// and 2 and 3 give the friend or second computer entry; MM_IsMyTurn chooses between those
        /// two sets. Example: pos 6 on the user's turn gives 6 % 4 = 2, which is friend.
        /// </summary>
        public static MM_PAIR_TURN MM_GetPairTurn()
        {
            int pos = ShogiDXLib.DoSS_GetCurrentPos(0);

            if (MM_IsMyTurn() != 0)
            {
                if (pos % 4 < 2)
                {
                    return MM_PAIR_TURN.ID_PAIR_TURN_HUMAN;
                }
                return MM_PAIR_TURN.ID_PAIR_TURN_FRIEND;
            }

            if (pos % 4 < 2)
            {
                return MM_PAIR_TURN.ID_PAIR_TURN_COMl;
            }

            return MM_PAIR_TURN.ID_PAIR_TURN_COM2;
        }

        /// <summary>
        /// Returns the stored engine type unchanged.
        /// </summary>
        public static int SS_GetEngineType()
        {
            return m_nEngineType;
        }
    }
}
