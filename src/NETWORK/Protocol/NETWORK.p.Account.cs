/*
 * Defines fixed-layout message structs laid out for marshalling to and from raw bytes. Request
 * structs carry item upgrade, card sale, card and soul stone mixing, event alarm, time check,
 * account change and quest reward data, and response structs carry the server's answers. Every
 * struct uses sequential layout with Pack = 1 and Unicode strings, so field order and declared
 * sizes define the byte layout with no padding. Each request begins with a CLIENT_PACKET header
 * followed by the device ID copied from User.data. Each type has a constructor whose bool argument
 * is ignored; the constructor allocates the fixed-size arrays that default(T) would leave null.
 */
using System;

namespace NETWORK.Protocol
{
    #region C -> Server

    /// <summary>
    /// Item upgrade request: one target serial plus exactly five material slots. With Pack = 1 the
    /// order is header, 1-byte device ID, 8-byte target serial, then 5 × 8 = 40 bytes of material
    /// serials, so the long follows the byte with no alignment padding.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct ITEM_UPGRADE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;   // 公通パケット
        public byte byDID;        // 自分のデバイスID
        public long UpgradeItemSerial;          // 強化対象アイテムのシリアル
        /// <summary>
        /// SizeConst fixes the wire size at five longs however many materials are used, and the
        /// constructor allocates exactly five to match. Unused slots stay 0 as allocated.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] aMaterialSerial;       // 素材カードリスト

        /// <summary>
        /// Assigns every field, which a struct constructor must do. The bool exists only because C#
        /// before version 10 forbids user-declared parameterless struct constructors.
        /// </summary>
        public ITEM_UPGRADE_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            // The device ID is read from User.data at construction time, so a struct built before
            // that value changes keeps the old ID.
            byDID = User.data.byDID;
            UpgradeItemSerial = 0;
            aMaterialSerial = new long[5];
        }

    }


    /// <summary>
    /// Card sale request for up to ten cards. For example, selling three cards sets wCount = 3 and
    /// fills aSerial[0] through aSerial[2]. Slots 3 to 9 keep the 0 from the constructor's fresh
    /// array. The array is always ten longs, 80 bytes, on the wire.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct SELL_CARD_REQ_C_TO_S
    {
        public CLIENT_PACKET c;   // 公通パケット
        public byte byDID;        // 自分のデバイスID
        public UInt16 wCount;           // 対象枚数
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        public long[] aSerial;          // ここから下のカードを売却（最大10）

        public SELL_CARD_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            wCount = 0;
            aSerial = new long[10];
        }
    }

    //S to C
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct SELL_CARD_RES_S_TO_C
    {
        /// <summary>
        /// Sale response: result code and money, followed by the same count-plus-ten-slot serial
        /// list layout as the request.
        /// </summary>
        public int nResult;         // 売却結果
        public int nMoney;                  // 売却額
        public UInt16 wCount;               // 売却対象枚数
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        public long[] aSerial;  // 売却対象カード（最大10）

        public SELL_CARD_RES_S_TO_C(bool b)
        {
            nResult = 0;
            nMoney = 0;
            wCount = 0;
            aSerial = new long[10];
        }
    }

    /// <summary>
    /// Card mix request with exactly three material serials. The response's aRemoveCard uses the
    /// same count of three.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct CARD_MIX_REQ_C_TO_S
    {
        public CLIENT_PACKET c;   // 公通パケット
        public byte byDID;        // 自分のデバイスID
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public long[] aCardSerial;				// 素材カード一覧

        public CARD_MIX_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            aCardSerial = new long[3];
        }
    }


    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct CARD_MIX_RES_S_TO_C
    {
        public int nResult;	// 結果
        /// <summary>
        /// Built with the CARD_DATA_S bool constructor rather than left at default, so the nested
        /// card data is set up by that constructor.
        /// </summary>
        public CARD_DATA_S ResultCard;			// 生成カード
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public long[] aRemoveCard;				// 消したカード
        /// <summary>
        /// nMoney directly follows the 24-byte array, so with Pack = 1 its offset is 4 + size of
        /// CARD_DATA_S + 24.
        /// </summary>
        public int nMoney;						// 変動ゴールド

        public CARD_MIX_RES_S_TO_C(bool b)
        {
            nResult = 0;
            ResultCard = new CARD_DATA_S(true);
            aRemoveCard = new long[3];
            nMoney = 0;
        }
    }

    /// <summary>
    /// Soul stone mix request with the same shape as the card mix request: header, device ID and
    /// three material serials.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct SOUL_STONE_MIX_REQ_C_TO_S
    {
        public CLIENT_PACKET c;   // 公通パケット
        public byte byDID;        // 自分のデバイスID
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public long[] aSoulStoneSerial;				// 素材ソウルストーン一覧

        public SOUL_STONE_MIX_REQ_C_TO_S(bool b)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            aSoulStoneSerial = new long[3];
        }
    }


    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct SOUL_STONE_MIX_RES_S_TO_C
    {
        public int nResult;	// 結果
        /// <summary>
        /// Unlike the card mix response, the produced soul stone is an ITEM_DATA_S, also built
        /// through its bool constructor.
        /// </summary>
        public ITEM_DATA_S ResultSoulStone;			// 生成ソウルストーン
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public long[] aRemoveSoulStone;				// 消したソウルストーン
        public int nMoney;						// 変動ゴールド

        public SOUL_STONE_MIX_RES_S_TO_C(bool b)
        {
            nResult = 0;
            ResultSoulStone = new ITEM_DATA_S(true);
            aRemoveSoulStone = new long[3];
            nMoney = 0;
        }
    }
    #endregion


    #region  Server -> Client

    /// <summary>
    /// Unlike the other server-to-client structs here, this one begins with the CLIENT_PACKET
    /// header and device ID, so those bytes come first in its layout. Its constructor also fills
    /// byDID from the local User.data, as the requests do.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct USER_DATA_UPDATE_RES_S_TO_C
    {
        public CLIENT_PACKET c;    // Client のパケット共通データ群
        public byte byDID;			// デバイスID
        public int nSp;            // ダンジョンで使用できる体力
        public int nAp;            // アリーナで使用できるアリーナポイント
        public int nMoney;         // ゴールド
        public int nHCoin;         // 有償通貨
        public int nGem;			// 無償通貨
        public int nGp;			// 友情ポイント
        public int nGuildCoin;		// ギルドコイン
        /// <summary>
        /// Placed after seven 4-byte ints, this flag byte sits at offset sizeof(CLIENT_PACKET) + 1
        /// + 28.
        /// </summary>
        public byte byFirstDefeat;   //初回勝利報酬フラグ

        public USER_DATA_UPDATE_RES_S_TO_C(bool bAlloc)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            nSp = 0;
            nAp = 0;
            nMoney = 0;
            nHCoin = 0;
            nGem = 0;
            nGp = 0;
            nGuildCoin = 0;
            byFirstDefeat = 0;
        }
    }

    /// <summary>
    /// Visited-player profile response. Its three strings are ByValTStr fields whose SizeConst
    /// counts UTF-16 characters including the terminating null. Names therefore hold at most 13
    /// characters, comments 30 and guild names 15.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct VISIT_USER_RES_S_TO_C
    {
        public int nResult;                    // お留守番結果
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
        public String szUserName;               // プレイヤーネーム
        public byte PartyLeaderUnitIndex; //パーティリーダー
        public byte Arena_Class;
        /// <summary>
        /// UnitData and UnitItemData each hold six entries. The constructor allocates both at six
        /// so they match SizeConst, and each element is left as a default struct value.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_DATA_S[] UnitData;	        // ユニットデータ 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 6)]
        public UNIT_ITEM_DATA_S[] UnitItemData;     // ユニットがつけているアイテムのデータ
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 31)]
        public String szComment;     // プレイヤー紹介コメント
        public int nExp;             // プレイヤー経験値
        public int nLevel;      // プレイヤーの現在のレベル
        public int nRanking;      // プレイヤーの現在のランキング
        public UNIT_DATA_S LeaderUnitData;	// ユニットデータ 
        public UNIT_ITEM_DATA_S LeaderUnitItemData;     // ユニットがつけているアイテムのデータ
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
        public String szGuildName;               // プレイヤー所属ギルド名

        public VISIT_USER_RES_S_TO_C(bool bAlloc)
        {
            nResult = 0;
            szUserName = string.Empty;
            PartyLeaderUnitIndex = 0;
            Arena_Class = 0;
            UnitData = new UNIT_DATA_S[6];
            UnitItemData = new UNIT_ITEM_DATA_S[6];
            szComment = string.Empty;
            nExp = 0;
            nLevel = 0;
            nRanking = 0;
            // The leader's unit and item data are created with no arguments, so they start at
            // default values.
            LeaderUnitData = new UNIT_DATA_S();
            LeaderUnitItemData = new UNIT_ITEM_DATA_S();
            szGuildName = string.Empty;
        }

    }

    /// <summary>
    /// Event alarm request carrying seven one-byte flags after the header. The response below lists
    /// the same seven flags in the same order.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct USER_EVENTALRAM_REQ_C_TO_S
    {
        public CLIENT_PACKET c;		// Client のパケット共通データ群
        public byte byDID;			// デバイスID
        public byte byEvent;
        public byte byNote;
        public byte byRaid;
        public byte byJenia;
        public byte byBoss;
        public byte byWanted;
        public byte byGift;

        public USER_EVENTALRAM_REQ_C_TO_S(bool bAlloc)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            byEvent = 0;
            byNote = 0;
            byRaid = 0;
            byJenia = 0;
            byBoss = 0;
            byWanted = 0;
            byGift = 0;
        }
    }
    //S to C
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct USER_EVENTALRAM_RES_S_TO_C
    {
        public byte byEvent;
        public byte byNote;
        public byte byRaid;
        public byte byJenia;
        public byte byBoss;
        public byte byWanted;
        public byte byGift;
        /// <summary>
        /// nResult comes after the seven flag bytes, so with Pack = 1 it starts at offset 7 with no
        /// padding to a 4-byte boundary.
        /// </summary>
        public int nResult;

        public USER_EVENTALRAM_RES_S_TO_C(bool bAlloc)
        {
            byEvent = 0;
            byNote = 0;
            byRaid = 0;
            byJenia = 0;
            byBoss = 0;
            byWanted = 0;
            byGift = 0;
            nResult = 0;
        }
    }


    // スピードハック検出用
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct SPEEDHACK_CHECK_REQ_C_TO_S
    {
        public CLIENT_PACKET c;   // 公通パケット
        public byte byDID;        // 自分のデバイスID
        /// <summary>
        /// This 8-byte value follows the one-byte device ID directly, with no padding.
        /// </summary>
        public Int64 nClientTime;   // クライアント側のゲーム開始時刻
        /// <summary>
        /// szMsg holds at most 9 characters plus the terminating null, 20 bytes in all.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 10)]
        public String szMsg;        // クライアント側で作ったメッセージ

        public SPEEDHACK_CHECK_REQ_C_TO_S(bool bAlloc)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            nClientTime = 0;
            szMsg = string.Empty;
        }
    }


    //----------------------------------------------------------------------------------
    // 1人ユーザのアカウント変更要求(SCIDを無視してアカウント変更する)
    // 追加要素を見逃さないように、アカウント変更要求専用のパケットを作成しました
    // 現在のsession tokenと併せて検証することで、SCIDを無視したアカウント変更を防ぎます
    //----------------------------------------------------------------------------------
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct USER_ACCOUNT_CHANGE_REQ_C_TO_S
    {
        public CLIENT_PACKET c;   // 公通パケット
        public byte byDID;        // 自分のデバイスID

        /// <summary>
        /// The token is private and can be set only in the constructor, yet it is still part of the
        /// marshalled layout. It takes 256 UTF-16 characters, 512 bytes, so at most 255 characters
        /// plus the terminating null.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
        private String szSessionToken; // 現在のsession token

        /// <summary>
        /// The constructor leaves this at 0, which is neither listed value, so a caller has to set
        /// 1 or 2 for one of the listed meanings.
        /// </summary>
        public byte byUserType;  // 1:登録ユーザ       2:安否不明/Unknown User

        public USER_ACCOUNT_CHANGE_REQ_C_TO_S(bool bAlloc)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            // Captures the token current at construction, so a struct built before
            // User.SessionToken changes carries the old token.
            szSessionToken = User.SessionToken;
            byUserType = 0;
        }
    }


    // キャラクロ対応版報酬処理
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct GOOGLEPLAY_QUEST_REWARD_REQ_C_TO_S
    {
        public CLIENT_PACKET c;   // 公通パケット
        public byte byDID;        // 自分のデバイスID

        /// <summary>
        /// The quest ID fits at most 19 characters in its 20-character field.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)]
        public String sQuestID; // クエストID

        /// <summary>
        /// Ten reward ints, 40 bytes, always sent in full. The constructor's array length matches
        /// SizeConst.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] nGoogleQuestReward; // クエスト完了に伴う報酬

        public GOOGLEPLAY_QUEST_REWARD_REQ_C_TO_S(bool bAlloc)
        {
            c = new CLIENT_PACKET(true);
            byDID = User.data.byDID;
            sQuestID = string.Empty;
            nGoogleQuestReward = new int[10];
        }
    }
    #endregion
}
