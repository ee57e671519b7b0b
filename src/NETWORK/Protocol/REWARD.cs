/*
 * Holds a reward or item record in managed memory. It can be built zeroed or from a REWARD_S,
 * reset with Init, and overwritten with Copy. Init and Copy write into the existing arrays instead
 * of allocating them, so the struct must come from a constructor first. On a default(REWARD) the
 * arrays are null and both methods throw.
 */
using UnityEngine;

namespace NETWORK.Protocol
{
	public struct REWARD
	{
		public enum eCnt
		{
			Max = 3,		// 퀘스트 보상 수 (QuestTbl aReward)
		}
		public const int CODE_LENGTH = Def.CODE_LENGTH;
		public const int MAX_DEFAULT_ITEM = 100;	// 보상함 최대 아이템 수

		public byte byType;
		public ushort wIdx;
		public long Serial;
		public int nValue;
		/// <summary>
		/// The arrays are references, so assigning one REWARD to another shares them. Copy avoids
		/// this by copying element by element.
		/// </summary>
		public byte[] aOptionType;
		public float[] aOptionValue;
		public int nCnt;
		public int nOverlapedCnt;
		public byte[] byLock;
		public long tDate;
		
		public REWARD(bool bAlloc)
		{
			this.byType = 0;
			this.wIdx = 0;
			this.Serial = 0L;
			this.nValue = 0;
			this.aOptionType = new byte[4];
			this.aOptionValue = new float[4];
			this.nCnt = 0;
			this.nOverlapedCnt = 0;
			this.byLock = new byte[2];
			this.tDate = 0L;
		}

		/// <summary>
		/// New arrays are allocated so this reward does not share storage with d. d must have at
		/// least 4 option entries and 2 lock bytes.
		/// </summary>
		public REWARD(REWARD_S d)
		{
			this.byType = d.byType;
			this.wIdx = d.wIdx;
			this.Serial = d.Serial;
			this.nValue = d.nValue;
			this.aOptionType = new byte[4];
			this.aOptionValue = new float[4];
			for (int i = 0; i < 4; i++)
			{
				this.aOptionType[i] = d.aOptionType[i];
				this.aOptionValue[i] = d.aOptionValue[i];
			}
			this.nCnt = d.nCnt;
			this.nOverlapedCnt = d.nOverlapedCnt;
			this.byLock = new byte[2];
			for (int j = 0; j < 2; j++)
			{
				this.byLock[j] = d.byLock[j];
			}
			this.tDate = d.tDate;
		}

		/// <summary>
		/// Option types are reset to byte.MaxValue (255), while the bool constructor leaves them at
		/// 0.
		/// </summary>
		public void Init()
		{
			this.byType = 0;
			this.wIdx = 0;
			this.Serial = 0L;
			this.nValue = 0;
			for (int i = 0; i < 4; i++)
			{
				this.aOptionType[i] = byte.MaxValue;
				this.aOptionValue[i] = 0f;
			}
			this.nCnt = 0;
			this.nOverlapedCnt = 0;
			for (int j = 0; j < 2; j++)
			{
				this.byLock[j] = 0;
			}
			this.tDate = 0L;
		}

		/// <summary>
		/// Both structs must already hold arrays of at least 4 and 2 elements, since values are
		/// copied index by index.
		/// </summary>
		public void Copy(REWARD reward)
		{
			this.byType = reward.byType;
			this.wIdx = reward.wIdx;
			this.Serial = reward.Serial;
			this.nValue = reward.nValue;
			for (int i = 0; i < 4; i++)
			{
				this.aOptionType[i] = reward.aOptionType[i];
				this.aOptionValue[i] = reward.aOptionValue[i];
			}
			this.nCnt = reward.nCnt;
			this.nOverlapedCnt = reward.nOverlapedCnt;
			for (int j = 0; j < 2; j++)
			{
				this.byLock[j] = reward.byLock[j];
			}
			this.tDate = reward.tDate;
		}
	}
}
