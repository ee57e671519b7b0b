// Stands in for the game server's hero management replies: selling heroes or pets, buying GP and extracting heroes.
using System;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public int nGp;			// the extraction points (GP): 5 an extracted hero, 100 at most
	public bool bSlimes;	// its two slime heroes given (once, at its first user info)
}

public partial class StandInServer
{
	public const int GP_MAX = 100, GP_GEMS = 10, GP_EXTRACT = 5;	// the GP gauge's top, its price in gems, a hero's extraction (CpUI_PartyEx)

	// The user's GP in its user info; the first user is given two slime heroes (the data's slime unit), which the
	// extraction's slime pick (Party.SelectSlime) picks.
	[Fills("USERINFO_RES_S_TO_C")]
	void FillGp(object req, object res)
	{
		if (!User.bSlimes && User == m_FirstUser && Tables())
		{
			User.bSlimes = true;
			User.AddUnit(UnitTbl.GetData("Slime0").wIdx);
			User.AddUnit(UnitTbl.GetData("Slime0").wIdx);
		}
		object u = Get(res, "u");
		Set(u, "nGp", User.nGp);
		Set(res, "u", u);
	}

	// The request's heroes (pets: byType 1) leave the user, which gets the price the sell box showed (CpUI_PartyEx.UpdateUI_SellHero:
	// a unit's nUpgradeCost and 10% of it a level, times 0.3); the reply carries the balance and the serials sold.
	[Fills("SELL_UNIT_RES_S_TO_C")]
	void FillSellUnit(object req, object res)
	{
		long[] aSerial = (long[])Get(res, "aSerial");
		int nSold = 0;
		for (int i = 0; i < Math.Min((ushort)Get(req, "wCount"), aSerial.Length); ++i)
		{
			int n = Tables() ? FindUnit(aSerial[i]) : -1;
			if (n < 0)
				continue;
			float fCost = UnitTbl.GetData(User.aUnit[n].wIdx).nUpgradeCost;
			User.nMoney += (int)((fCost + fCost * User.aUnit[n].byLevel * 0.1f) * 0.3f);
			User.aUnit.RemoveAt(n);
			aSerial[nSold++] = aSerial[i];
		}
		Array.Clear(aSerial, nSold, aSerial.Length - nSold);
		Set(res, "wCount", nSold);
		Set(res, "nMoney", User.nMoney);
		Log("[server] sold " + nSold + " units: gold " + User.nMoney + ", units " + User.aUnit.Count);
	}

	// The GP gauge filled for the gems the box names; refused with too few gems or the gauge full.
	[Fills("BUY_GP_RES_S_TO_C")]
	void FillBuyGp(object req, object res)
	{
		if (User.nGem < GP_GEMS || User.nGp >= GP_MAX)
			Failed(res);
		else
		{
			User.nGem -= GP_GEMS;
			User.nGp = GP_MAX;
		}
		Set(res, "nGp", User.nGp);
		Set(res, "nGem", User.nGem);
		Log("[server] GP bought: GP " + User.nGp + ", gems " + User.nGem);
	}

	// The request's heroes leave the user for the GP they cost (5 each; too little GP refuses them all), each paying its
	// row's extraction item (CharData strExtractCode), which the reward screen shows; the reply carries the GP left.
	[Fills("EXTRACT_UNIT_RES_S_TO_C")]
	void FillExtractUnit(object req, object res)
	{
		long[] aAsked = (long[])((long[])Get(req, "aSerial")).Clone(), aSerial = (long[])Get(res, "aSerial");	// the reply's is the request's, copied
		REWARD_S[] aReward = (REWARD_S[])Get(res, "aReward");
		int nAsked = Math.Min((ushort)Get(req, "wCount"), aAsked.Length), nRemoved = 0, nReward = 0;
		Array.Clear(aSerial, 0, aSerial.Length);
		if (Tables() && nAsked * GP_EXTRACT <= User.nGp)
			for (int i = 0; i < nAsked; ++i)
			{
				int n = FindUnit(aAsked[i]);
				if (n < 0)
					continue;
				string strCode = UnitTbl.GetData(User.aUnit[n].wIdx).strExtractCode;
				User.aUnit.RemoveAt(n);
				User.nGp -= GP_EXTRACT;
				aSerial[nRemoved++] = aAsked[i];
				if (ItemTbl.GetData(strCode) != null && nReward < aReward.Length)
					aReward[nReward++] = Reward(Give(strCode, 1), 1);
			}
		if (nRemoved == 0)
			Failed(res);
		Set(res, "wRemoveCount", nRemoved);
		Set(res, "wRewardCount", nReward);
		Set(res, "nGp", User.nGp);
		Log("[server] extracted " + nRemoved + " units: " + nReward + " rewards, GP " + User.nGp + ", units " + User.aUnit.Count);
	}
}
