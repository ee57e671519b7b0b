using UnityEngine;
using Xunit;

// The lobby's contents (world map, trial tower, dungeons), opened by the game's own commands after its start.
[Collection("Game")]
public class ContentTests
{
	// The trial tower's button opens the tower on its first floor: the floors are the stage table's TowerN000
	// and the 49 after it.
	[Fact]
	public void TrialTowerOpensOnItsFirstFloor()
	{
		GameStart.ToLoginScreen();
		User.Init();

		CpCmd.ProcessCmd(eCmd.ToTrialTower, new int[] { 0, 0, 0, 0, 0 }, "Default", null, true);
		Engine.RunFrames(5);

		Assert.Equal(eUI.TrialTower, UIMgr.CurUIState);
		Assert.Equal("TowerN000", TrialTower.m_TrialNormalList[0].m_aTrialTowerData.Code);
		Assert.Equal("TowerN049", TrialTower.m_TrialNormalList[49].m_aTrialTowerData.Code);
		Assert.Equal(StageTbl.GetData("TowerN000").Name[(int)Main.m_eLanguage], TrialTower.m_CpUI_TrialTower.m_ulStageName.text);
	}
}
