/*
 * Defines fixed-layout packet structs that the client and server exchange for skill hits, damage
 * checks, battle and room rewards, battle rooms and summon rewards. Sequential layout with Pack =
 * 1 places each field directly after the previous one with no padding, and ByValArray and
 * ByValTStr fix the length of every inline array and string. Each bool constructor allocates those
 * arrays at their declared length, which a default-constructed struct leaves null.
 * Client-to-server structs begin with a CLIENT_PACKET header and copy byDID from User.data when
 * built, so User.data must be set before any request is created.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using NETWORK;

namespace NETWORK.Protocol
{
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct ACT_SKILL_HIT_LIST_REQ_C_TO_S
  {
    /// <summary>
    /// The header must stay the first field, because the sequential layout writes fields in
    /// declaration order.
    /// </summary>
    public CLIENT_PACKET c;
    public byte byDID;
    public int nIndunIdx;
    public byte byActorIdx;
    public byte bySkillIdx;
    public ushort wSkillIdx;
    public byte byHitCntMax;
    public byte byCurHit;
    /// <summary>
    /// With Pack = 1, the bytes after the header total 1+4+1+1+2+1+1+32 = 43, so any field added or
    /// reordered changes the wire layout.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] aTargetIdx;

    /// <summary>
    /// The bAlloc argument is never read; it only selects this constructor over the parameterless
    /// default.
    /// </summary>
    public ACT_SKILL_HIT_LIST_REQ_C_TO_S(bool bAlloc)
    {
      c = new CLIENT_PACKET(true);
      byDID = User.data.byDID;
      nIndunIdx = -1;
      byActorIdx = byte.MaxValue;
      bySkillIdx = byte.MaxValue;
      wSkillIdx = 0;
      byHitCntMax = byte.MaxValue;
      byCurHit = byte.MaxValue;
      aTargetIdx = new byte[32];
      // Each of the 32 target slots starts at 255 instead of 0, so a slot that is never assigned
      // reads as 255, like the unset index fields above.
      for (int i = 0; i < 32; ++i)
        this.aTargetIdx[i] = byte.MaxValue;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct ACT_SKILL_HIT_LIST_RES_S_TO_C
  {
    public int nIndunIdx;
    public byte byActorIdx;
    public byte bySkillIdx;
    public ushort wSkillIdx;
    public int nActSerial;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public DMG_INFO[] aDmgInfo;

    /// <summary>
    /// Unlike the request, each of the 32 DMG_INFO slots is built through its own bool constructor
    /// rather than left at its default value.
    /// </summary>
    public ACT_SKILL_HIT_LIST_RES_S_TO_C(bool bAlloc)
    {
      nIndunIdx = -1;
      byActorIdx = byte.MaxValue;
      bySkillIdx = byte.MaxValue;
      wSkillIdx = 0;
      nActSerial = 0;
      aDmgInfo = new DMG_INFO[32];
      for (int i = 0; i < 32; ++i)
        this.aDmgInfo[i] = new DMG_INFO(true);
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct BATTLE_REWARD_REQ_C_TO_S
  {
    public CLIENT_PACKET c;
    public byte byDID;
    public byte byWin;
    public byte byAllySurviveCnt;
    public byte byMobKillCnt;
    public byte byPerfectClear;
    public byte byGiveUpEndless;
    public int nAccuDamageInStage;
    /// <summary>
    /// After the header and byDID, the five byte fields, the int and this long total 5+4+8 = 17
    /// bytes.
    /// </summary>
    public long nPlaytime;

    public BATTLE_REWARD_REQ_C_TO_S(bool bAlloc)
    {
      c = new CLIENT_PACKET(true);
      byDID = User.data.byDID;
      // byWin starts at 255, while the counters and flags below start at 0.
      byWin = byte.MaxValue;
      byAllySurviveCnt = 0;
      byMobKillCnt = (byte) 0;
      byPerfectClear = (byte) 0;
      byGiveUpEndless = (byte) 0;
      nAccuDamageInStage = 0;
      nPlaytime = 0L;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct BATTLE_ROOM_REWARD_REQ_C_TO_S
  {
    public CLIENT_PACKET c;
    public byte byDID;
    public byte byWin;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public MOB_GEN_INFO_S[] aMobGenInfo;
    public int nAccumDmg;

    public BATTLE_ROOM_REWARD_REQ_C_TO_S(bool bAlloc)
    {
      c = new CLIENT_PACKET(true);
      byDID = User.data.byDID;
      byWin = byte.MaxValue;
      aMobGenInfo = new MOB_GEN_INFO_S[6];
      // Each of the 6 slots goes through MOB_GEN_INFO_S's bool constructor.
      for (int i = 0; i < 6; ++i)
        this.aMobGenInfo[i] = new MOB_GEN_INFO_S(true);
      nAccumDmg = 0;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct BATTLE_TICKET_DATA
  {
    public long RoomSerial;
    /// <summary>
    /// With CharSet.Unicode, SizeConst 14 reserves 14 UTF-16 chars (28 bytes), and the terminator
    /// takes one of them, leaving at most 13 characters for a name.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
    public string szName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
    public string szCreaterName;
    public long tCreate;

    public BATTLE_TICKET_DATA(bool bAlloc)
    {
      RoomSerial = 0L;
      szName = string.Empty;
      szCreaterName = string.Empty;
      tCreate = 0L;
    }
  }

  /// <summary>
  /// Has no StructLayout or Serializable attribute, so it is an in-memory copy of MOB_GEN_INFO_S
  /// rather than a marshalled field.
  /// </summary>
  public struct MOB_GEN_INFO
  {
    public byte m_byLv;
    public ushort m_wIdx;
    public int m_nHp;
    public int m_nHp_Max;
    public byte m_byLeader;

    public MOB_GEN_INFO(bool bAlloc)
    {
      m_byLv = (byte) 0;
      m_wIdx = (ushort) 0;
      m_nHp = 0;
      m_nHp_Max = 0;
      m_byLeader = (byte) 0;
    }

    /// <summary>
    /// Copies the same five fields by value from the marshalled MOB_GEN_INFO_S.
    /// </summary>
    public MOB_GEN_INFO(MOB_GEN_INFO_S d)
    {
      this.m_byLv = d.m_byLv;
      this.m_wIdx = d.m_wIdx;
      this.m_nHp = d.m_nHp;
      this.m_nHp_Max = d.m_nHp_Max;
      this.m_byLeader = d.m_byLeader;
    }

    /// <summary>
    /// Resets the struct to the same all-zero state that the bool constructor produces, so an
    /// existing value can be reused.
    /// </summary>
    public void Init()
    {
      m_byLv = (byte) 0;
      m_wIdx = (ushort) 0;
      m_nHp = 0;
      m_nHp_Max = 0;
      m_byLeader = (byte) 0;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct ENTER_BATTLE_ROOM_RES_S_TO_C
  {
    public int nResult;
    public long Serial;
    public ushort wStageIdx;
    public byte byMobIdx;
    public ushort wCurrStepCnt;
    public byte byStageLv;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public MOB_GEN_INFO_S[] aAllyGenInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public SERVER_UNIT_INFO_S[] aAllyInfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public MOB_GEN_INFO_S[] aMobGenInfo;
    public byte byOwner;

    public ENTER_BATTLE_ROOM_RES_S_TO_C(bool bAlloc)
    {
      nResult = 0;
      Serial = 0L;
      wStageIdx = (ushort) 0;
      byMobIdx = (byte) 0;
      // These three arrays keep default elements; no element constructor runs for them here.
      aAllyGenInfo = new MOB_GEN_INFO_S[6];
      aAllyInfo = new SERVER_UNIT_INFO_S[6];
      aMobGenInfo = new MOB_GEN_INFO_S[6];
      wCurrStepCnt = (ushort) 0;
      byStageLv = (byte) 0;
      byOwner = (byte) 0;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct BATTLE_ROOM_INFO_REQ_C_TO_S
  {
    public CLIENT_PACKET c;
    public byte byDID;
    public long RoomSerial;
    /// <summary>
    /// Holds up to 13 UTF-16 characters plus the terminator, the same limit as the ticket names.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
    public string szOwnerName;

    public BATTLE_ROOM_INFO_REQ_C_TO_S(bool bAlloc)
    {
      c = new CLIENT_PACKET(true);
      byDID = User.data.byDID;
      RoomSerial = 0L;
      szOwnerName = string.Empty;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct BATTLE_RECORD_REWARD_RES_S_TO_C
  {
    public int nResult;
    public long RoomSerial;
    public byte byReward;
    public byte byAdditionalReward;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public REWARD_S[] aReward;

    public BATTLE_RECORD_REWARD_RES_S_TO_C(bool bAlloc)
    {
      nResult = 0;
      RoomSerial = 0L;
      byReward = (byte) 0;
      byAdditionalReward = (byte) 0;
      // The six REWARD_S entries keep their default values.
      aReward = new REWARD_S[6];
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct SHOW_SUMMON_REWARD_RES_S_TO_C
  {
    public int nResult;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public int[] nRewardUnitIndex;
    public byte byHeroStoneRewardCount;
    public byte byRefresh;

    public SHOW_SUMMON_REWARD_RES_S_TO_C(bool bAlloc)
    {
      nResult = 0;
      // The array length must match SizeConst 3 for the struct to marshal into its fixed block.
      nRewardUnitIndex = new int[3];
      byHeroStoneRewardCount = (byte) 0;
      byRefresh = (byte) 0;
      for (int index = 0; index < 3; ++index)
        this.nRewardUnitIndex[index] = 0;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
  public struct ACT_DMG_CHECK_REQ_C_TO_S
  {
    public CLIENT_PACKET c;
    public byte byDID;
    public byte byActorIdx;
    public byte bySkillIdx;
    public byte byTargetIdx;
    public byte byHitCntMax;
    public byte byCurHit;
    public byte byCri;
    public byte byUnitType;
    /// <summary>
    /// With Pack = 1, the eight byte fields after the header are followed directly by this 4-byte
    /// int, 12 bytes in all.
    /// </summary>
    public int nDmg;

    public ACT_DMG_CHECK_REQ_C_TO_S(bool bAlloc)
    {
      c = new CLIENT_PACKET(true);
      byDID = User.data.byDID;
      // The actor, skill, target and hit-count fields start at 255, while byCri, byUnitType and
      // nDmg start at 0.
      byActorIdx = byte.MaxValue;
      bySkillIdx = byte.MaxValue;
      byTargetIdx = byte.MaxValue;
      byHitCntMax = byte.MaxValue;
      byCurHit = byte.MaxValue;
      byCri = (byte) 0;
      byUnitType = (byte) 0;
      nDmg = 0;
    }
  }
}
