using NETWORK;
using NETWORK.Protocol;
using Xunit;

// The user's stage progress on the server stand-in, played from the lobby as a player does: the adventure's next
// stage, quick battle, the party saved, the trial tower's floor.
[Collection("Game")]
public class StagesTests
{
	static StandInServer Server { get { return ServerFixture.Server; } }

	// The party edited (its leader taken out: the next member leads) is kept by the stand-in and is the party of the next
	// login.
	[Fact]
	public void Party_saved_is_there_after_logging_in_again()
	{
		long[,,] aParty = (long[,,])Server.User.aParty.Clone();
		long[,] aLeader = (long[,])Server.User.aLeader.Clone();
		long second = 0;
		GameStart.InLobby(() =>
		{
			CPartyInfo.CParty party = User.aParty[(int)eParty.Normal][User.aParty[(int)eParty.Normal].m_byCurPartyIdx];
			second = party[1].serial;
			GameStart.Press(eCmd.ToParty, 0);
			GameStart.Press(eCmd.PT_EditParty);
			GameStart.Press(eCmd.ClickPartyMember, 0);
			GameStart.Press(eCmd.PT_ApplyEditParty);
			GameStart.RunUntil(() => Server.User.aParty[(int)eParty.Normal, 0, 0] == 0);
		});
		GameStart.InLobby(() =>
		{
			CPartyInfo.CParty party = User.aParty[(int)eParty.Normal][User.aParty[(int)eParty.Normal].m_byCurPartyIdx];
			Assert.Equal(0, party[0].serial);
			Assert.Equal(second, party[1].serial);
			Assert.True(party[1].bLeader);
		});
		Server.User.aParty = aParty;		// the party the other tests fight with
		Server.User.aLeader = aLeader;
	}
}
