/*
 * Creates six empty passive skill slots and checks that the area data is large enough for them.
 */
using UnityEngine;
using System;
using NETWORK;
using NETWORK.Protocol;

public class KingdomWar 
{
	public const int PASSIVE_CNT = 6;
	public static CSkillData[] aPassive = null;

	public static void Init() {
		// The array is created before the checks, so it exists even when they fail.
		aPassive = new CSkillData[PASSIVE_CNT];

		if(User.aArea.Count < PASSIVE_CNT) {
			CpDebug.Log("Wrong Setting");
			return;
		}

		if(User.aArea[PASSIVE_CNT - 1].aStage.Count < PASSIVE_CNT) {
			CpDebug.Log("Wrong Setting");
			return;
		}
	}
}
