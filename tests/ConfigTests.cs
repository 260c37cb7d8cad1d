/*
 * Checks the static data tables and small helpers the game reads at run time: terrain
 * point-of-interest odds, weapon and arrow rows, a block row for every enum value, fusion tabs,
 * start inventories per game mode, the 64-bit field and the debug defaults. No scene is loaded.
 * The base class still resets the engine and seeds the random generator with 7, which keeps the
 * weighted draw counts repeatable from run to run.
 */
using System;
using System.Collections.Generic;
using CraftingDead;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests {
	/// <summary>
	/// The game's rules and data tables.
	/// </summary>
	public class ConfigTests : CTestScene {
		[Fact]
		public void PoiIsChosenByItsWeightsForTheBiome() {
			var counts = new Dictionary<string, int>();
			// Makes 20000 draws with the fixed seed. A null result is counted as "none", and 19400
			// to 19800 of them means 97% to 99% of draws pick nothing for Field.
			for (int i = 0; i < 20000; i++) {
				string poi = CConfigTerrain.GetRandomPoi(EBiomeType.Field) ?? "none";
				counts[poi] = counts.ContainsKey(poi) ? counts[poi] + 1 : 1;
			}
			Assert.InRange(counts["none"], 19400, 19800);
			Assert.InRange(counts["Lake"], 100, 230);
			Assert.InRange(counts["MiniStone"], 60, 150);
			Assert.Equal(4, CConfigTerrain.GetAllPoiNames().Length);
			Assert.True(CConfigTerrain.CanRemoveActualBlock(ESource.PoiGenerator));
			Assert.False(CConfigTerrain.CanRemoveActualBlock(ESource.Player));
		}

		[Fact]
		public void WeaponsArrowsAndMaterials() {
			WeaponInfo bow = CConfigWeapons.GetWeaponInfo(EBlockType.IronBow);
			Assert.Equal(EWeaponType.Bow, bow.type);
			Assert.Equal(2f, bow.speed);
			Assert.Equal(0.2f, bow.force);
			Assert.Equal(40, CConfigWeapons.GetWeaponInfo(EBlockType.DiaArrow).damage);
			Assert.True(CConfigWeapons.IsWeaponType(EBlockType.SpearGold, EWeaponType.Spear));
			Assert.False(CConfigWeapons.IsWeaponType(EBlockType.Dirt, EWeaponType.Hand));
			Assert.Equal(0, CConfigWeapons.GetWeaponInfo(EBlockType.Dirt).damage);
			Assert.Equal(EBlockType.GoldArrow, CConfigWeapons.GetArrowType(CConfigBlocks.GetWeaponMaterial(EBlockType.GoldBow)));
			// Wood has no matching arrow, so the lookup yields None instead of failing.
			Assert.Equal(EBlockType.None, CConfigWeapons.GetArrowType(EWeaponMaterial.Wood));
			Assert.Equal(1, CConfigWeapons.C_HAND_WEAPON_INFO.CreateDamageInfo().damage);
		}

		[Fact]
		public void EveryBlockTypeHasARow() {
			foreach (EBlockType type in Enum.GetValues(typeof(EBlockType)))
				Assert.True(type == EBlockType.None || CConfigBlocks.GetBlockData(type) != null, type + " has no row");
		}

		[Fact]
		public void FusionTabsHoldTheirItems() {
			Assert.True(CConfigFusion.CheckFusionItemTab(EBlockType.BlockUranium, EFusionTab.Resource));
			Assert.True(CConfigFusion.CheckFusionItemTab(EBlockType.GlowstoneContainer, EFusionTab.Energy));
			Assert.False(CConfigFusion.CheckFusionItemTab(EBlockType.GlowstoneContainer, EFusionTab.Resource));
			List<EBlockType> items = CConfigFusion.GetAllItems();
			// Clearing the returned list leaves the next call still holding 5 items, so each call
			// must hand back its own list and not the stored one.
			items.Clear();
			Assert.Equal(5, CConfigFusion.GetAllItems().Count);
			Assert.Equal(CConfigFusion.fusionCombosProduct.Keys, CConfigFusion.fusionCombosEnergy.Keys);
		}

		[Fact]
		public void StartInventoriesByGameMode() {
			Assert.Equal(100, CConfigPlayer.SurvivalMode.inventoryItems[EBlockType.Wood].count);
			Dictionary<EBlockType, SInventoryItem> creative = CConfigPlayer.CreativeMode.inventoryItems;
			Assert.False(creative.ContainsKey(EBlockType.DarkMaterial));
			Assert.Equal(99, creative[EBlockType.Stones].count);
			// The creative inventory holds every enum value but three, and DarkMaterial is one of
			// the left-out ones. The Same check below requires the property to return one cached
			// dictionary rather than building a new one.
			Assert.Equal(Enum.GetValues(typeof(EBlockType)).Length - 3, creative.Count);
			Assert.True(CConfigPlayer.EditorPoi.inventoryItems.ContainsKey(EBlockType.DarkMaterial));
			Assert.Same(creative, CConfigPlayer.CreativeMode.inventoryItems);
		}

		[Fact]
		public void BitFieldSetsAndReadsAll64Bits() {
			CBitField64 bits = 0;
			Assert.Equal(-1, bits.GetHighestIndex());
			// Only bit 3 lands in bits: the chained call sets bit 40 on the returned value, not on
			// the variable. The highest index therefore stays 3 until bit 40 is set directly
			// below.
			bits.SetBit(3, true).SetBit(40, true);
			Assert.Equal(3, bits.GetHighestIndex());
			bits.SetBit(40, true);
			Assert.True(bits.GetBit(40));
			Assert.Equal(40, bits.GetHighestIndex());
			bits.SetBit(40, false);
			// With bit 40 cleared only bit 3 remains, and 2^3 = 8. ToString prints the binary
			// digits followed by the decimal value in brackets.
			Assert.Equal((ulong) 8, (ulong) bits);
			// Assigning -1 sets all 64 bits, so the highest index is 63. Index 64 is past the end
			// and throws.
			CBitField64 all = -1;
			Assert.Equal(63, all.GetHighestIndex());
			Assert.Throws<ArgumentOutOfRangeException>(() => bits.GetBit(64));
			Assert.Equal("1000 (8)", bits.ToString());
		}

		[Fact]
		public void ResetDefaultsPutsTheSwitchesBackForPlay() {
			CConfigDebug debug = CScriptableSingleton<CConfigDebug>.Instance;
			debug.immortality = true;
			debug.noShowBanner = true;
			debug.gameMode = CCraftingDead.EGameMode.CreativeMode;
			debug.dayNight = new CConfigDebug.DayNight(true) { dayCount = 5 };
			debug.mobileMode = true;
			debug.soundLogging = true;
			// ResetDefaults clears the switches turned on above, sets dayCount back to 1 and
			// gameMode back to None, while mobileMode still reads true afterwards.
			debug.ResetDefaults();
			Assert.False(debug.immortality || debug.noShowBanner || debug.dayNight.enabled || debug.soundLogging);
			Assert.Equal(1, debug.dayNight.dayCount);
			Assert.Equal(CCraftingDead.EGameMode.None, debug.gameMode);
			Assert.True(debug.mobileMode);
		}
	}
}
