using System;
using NETWORK;
using NETWORK.Protocol;
using UnityEngine;
using Xunit;
using static GameStart;

// The inventory, crafting and unit growth jobs from the lobby, as the Player does them: buttons pressed as CpCmd
// commands (with the component a button carries), the server stand-in answering.
[Collection("Game")]
public class InventoryJobTests
{
	// A press of a button whose handler reads its component (the Player's @Type).
	static void PressOn<T>(eCmd cmd, params int[] aValue) where T : MonoBehaviour
	{
		T component = null;
		foreach (T t in UnityEngine.Object.FindObjectsOfType<T>())
			if (t.gameObject.activeInHierarchy && component == null)
				component = t;
		int[] aCmd = new int[5];
		Array.Copy(aValue, aCmd, Math.Min(aValue.Length, aCmd.Length));
		CpCmd.ProcessCmd(cmd, aCmd, "Default", component, true);
		Frames(20);
	}

	// The item inventory open, the user's item of that code clicked (its row in the list).
	static CItem ClickItem(string code)
	{
		Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Item);
		Frames(30);
		CpUIList list = InvenItem.m_CpUI_InvenItem.m_CpUIList_Item;
		for (int i = 0; i < 20; ++i)
		{
			int n = list.GetDataIdx(i);
			if (n >= 0 && n < User.Item.Count && User.Item[n].IsValid() && User.Item[n].m_Tbl.code == code)
			{
				Press(eCmd.ClickItemSlot, i);
				Frames(20);
				return User.Item[n];
			}
		}
		throw new Exception("no " + code + " in the item list");
	}

	static UNIT_DATA_S ServerUnit(long serial)
	{
		return ServerFixture.Server.User.aUnit.Find(u => u.Serial == serial);
	}

	// The knight's sword fits Lire (class Attacker): equipped, the unit's attack rises and the stand-in's unit has it;
	// unequipped, both go back.
	[Fact]
	public void Equip_and_unequip_change_the_units_gear_and_attack()
	{
		InLobby(() =>
		{
			long serial = ClickItem("Sword1").m_Data.Serial;
			CUnitInfo unit = TooltipUnit.m_UnitInfo;
			Assert.Equal("Lire0", unit.tbl.Code);
			float fAD = unit.aAbility[(int)eAbility.AD];
			PressOn<TooltipItem>(eCmd.TI_EquipItem);
			RunUntil(() => ServerUnit(unit.data.Serial).Equip[(int)eEquipSlot.Weapon] == serial);
			Assert.True(unit.aAbility[(int)eAbility.AD] > fAD);

			Press(eCmd.TU_ClickEquipSlot, (int)eEquipSlot.Weapon);
			Frames(20);
			PressOn<TooltipItem>(eCmd.TI_UnequipItem);
			RunUntil(() => ServerUnit(unit.data.Serial).Equip[(int)eEquipSlot.Weapon] == 0);
			Assert.Equal(fAD, unit.aAbility[(int)eAbility.AD]);
		});
	}

	// A stack of essences sold from its tooltip's sell box: the reply's count left empties the slot, and the balance
	// is the stand-in's, the row's price times the count higher.
	[Fact]
	public void Sold_essences_pay_their_price_and_leave_the_bag()
	{
		InLobby(() =>
		{
			Press(eCmd.OpenInven_Item, (int)InvenItem.eUISubState.Essence);
			Frames(30);
			Press(eCmd.II_ClickEssenceSlot, (int)eEssenceSlot.Spell);
			Frames(20);
			CItem essence = User.GetEssence("Essence06");
			int nCount = essence.m_Data.nCount, nPrice = essence.m_Tbl.priceInfo.nSellPrice, nMoney = User.data.nMoney;
			Assert.True(nCount > 1);
			PressOn<TooltipItem>(eCmd.TI_SellItem_Direct);
			Press(eCmd.ClickSellBox, 0);
			RunUntil(() => User.data.nMoney != nMoney);
			Assert.Equal(nMoney + nCount * nPrice, User.data.nMoney);
			Assert.Equal(ServerFixture.Server.User.nMoney, User.data.nMoney);
			Assert.False(essence.IsValid());
		});
	}
}
