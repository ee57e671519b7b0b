// Stands in for the game's login and game servers: registering users, each kept apart from the first, and their tutorial progress.
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class StandInUser
{
	public int nTutorialQuater = 4;		// the tutorial quarter (eTutoQuater) it is in: 4, every quarter done
	public long nTutorialInfo;			// the steps done in that quarter (eTutorial_0 ... bits)
	public byte byTutorialClear = 1;
	public long nTutorialIgnore = -1;	// the tutorials done whatever the quarter (eTutorial_IgnoreQuter bits)
}

public partial class StandInServer
{
	// A registered user starts at level 1 with this money and the units and items of a new StandInUser.
	public const int START_MONEY = 1000;
	public const int START_GEM = 10;
	public const string FIRST_ID = "alice";		// the first user's ID

	readonly StandInUser m_FirstUser = new StandInUser();		// alice: a login of an ID not registered is this user
	readonly Dictionary<string, StandInUser> m_Users = new Dictionary<string, StandInUser>();
	volatile StandInUser m_LoggedIn;

	// The user that logged in last.
	public StandInUser User
	{
		get { return m_LoggedIn ?? m_FirstUser; }
	}

	// The login names the user the replies after it are about; the generic answer then fills the login's reply.
	[Handles(MSGT.LOGIN, (int)MSGT_LOGIN.ME_REQ_OLD)]
	bool LogInUser(PACKET p)
	{
		string strId = (string)Get(Request<LOGIN_REQ_C_TO_S>(p), "szId");
		StandInUser user;
		lock (m_Users)
			m_LoggedIn = strId != null && m_Users.TryGetValue(strId, out user) ? user : null;
		return false;
	}

	// A new ID gets a user of its own, at the start of the tutorial with no stage cleared; an ID the stand-in holds already
	// (registered, or the first user's) is refused.
	[Fills("REGIST_RES_S_TO_C")]
	void Regist(object req, object res)
	{
		string strId = (string)Get(req, "szId");
		lock (m_Users)
		{
			if (m_Users.ContainsKey(strId) || strId == FIRST_ID)
			{
				Set(res, "nResult", (int)NET_RESULT.RES_EXIST_ACCOUNT);
				return;
			}
			StandInUser user = new StandInUser();
			user.strName = strId;
			user.byLevel = 1;
			user.nExp = Tables() && UserExpTbl.GetData(2) != null ? UserExpTbl.GetData(2).nPrevNeedTotalExp : 0;	// level 1's start (UserExpData)
			user.nMoney = START_MONEY;
			user.nGem = START_GEM;
			user.nHCoin = 0;
			user.nTutorialQuater = 0;
			user.byTutorialClear = 0;
			user.nTutorialIgnore = 0;
			user.strClearedTo = null;		// no stage cleared
			m_Users[strId] = user;
		}
	}

	// The tutorial steps the client reports: kept for the next login's user info.
	[Fills("TUTORIAL_RES_S_TO_C")]
	void TutorialStep(object req, object res)
	{
		User.nTutorialQuater = (int)Get(req, "nQuater");
		User.nTutorialInfo = (long)Get(req, "tutorialInfo");
		Set(res, "nTutorialInfo", User.nTutorialInfo);
		Set(res, "byTutorialClear", User.byTutorialClear);
	}

	[Fills("TUTORIAL_IGNORE_QUATER_RES_S_TO_C")]
	void TutorialIgnoreStep(object req, object res)
	{
		User.nTutorialIgnore = (long)Get(req, "tutorialInfo");
		Set(res, "nTutorialInfo", User.nTutorialIgnore);
		Set(res, "byTutorialClear", User.byTutorialClear);
	}
}
