/*
 * Drives the player in a freshly loaded game scene. Each test sets the aim with Look, presses and
 * releases the pointer with Tap, lets time pass, and then checks world blocks, inventory counts,
 * health, menus, sounds and UI state. The constructor loads the scene and caches the controller,
 * the player manager and the bottom bar that the tests share. Most checks depend on the order of
 * actions, because the inventory, block health and the time since a block was built carry over
 * from one tap to the next.
 */
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	/// <summary>
	/// The player's hand, bow, food, chests, doors, water filter and atlases in the game scene,
	/// driven by taps at the middle of the screen.
	/// </summary>
	public class PlayerTests : CTestScene {
		private readonly CInGameController game;
		private readonly CPlayerManager player;
		private readonly CBottomBar bar;

		/// <summary>
		/// The scene is loaded before the singleton is read, so the controller, the player manager
		/// and the bottom bar all come from this scene.
		/// </summary>
		public PlayerTests() {
			CSceneBuilder.Load("game");
			game = CSingleton<CInGameController>.Instance;
			player = game.playerManager;
			bar = Find<CBottomBar>("BottomBar");
		}

		/// <summary>
		/// Yaw turns only the player's transform about the vertical axis and pitch tilts only the
		/// camera, so a positive pitch such as 60 looks down at the ground just ahead.
		/// </summary>
		private static void Look(float pYaw, float pPitch) {
			CSingleton<CInGameController>.Instance.playerTransform.rotation = Quaternion.Euler(0, pYaw, 0);
			Camera.main.transform.localRotation = Quaternion.Euler(pPitch, 0, 0);
		}

		/// <summary>
		/// Holds the pointer for exactly one frame and then waits half a second, so consecutive
		/// Taps are separate presses spaced in time rather than one held press.
		/// </summary>
		private static void Tap() {
			Input.SetPointer(true, new Vector2(400, 240));
			Engine.RunFrame(CSceneBuilder.FRAME);
			Input.SetPointer(false, new Vector2(400, 240));
			Wait(0.5f);
		}

		/// <summary>
		/// Returns null for an empty cell, which the asserts use to tell that nothing was built or
		/// that a block broke.
		/// </summary>
		private CBlock BlockAt(int pX, int pY, int pZ) {
			return game.world.GetBlock(new CPosition3(pX, pY, pZ));
		}

		[Fact]
		public void BuildsTheHeldBlockOnTheAimedFace() {
			// The first tap builds nothing because no planks are held. After two are added, each
			// tap places one on the aimed face: first at (0,1,1), then at pitch 15 on top of it at
			// (0,2,1). The count goes 2 → 1 → 0 and the hand ends empty.
			Look(0, 60);
			bar.SelectItem(EBlockType.PlankWood);
			Tap();
			Assert.Null(BlockAt(0, 1, 1));
			player.AddItem(EBlockType.PlankWood, 2);
			bar.SelectItem(EBlockType.PlankWood);
			Tap();
			Assert.Equal(EBlockType.PlankWood, BlockAt(0, 1, 1).type);
			Assert.Equal(1, player.GetAmountItem(EBlockType.PlankWood));
			Look(0, 15);
			Tap();
			Assert.Equal(EBlockType.PlankWood, BlockAt(0, 2, 1).type);
			Assert.Equal(0, player.GetAmountItem(EBlockType.PlankWood));
			Assert.Equal(EBlockType.None, Find<CHandPicker>("Hand").getHandedBlock);
		}

		[Fact]
		public void NoBuildingWhereALivingThingStands() {
			// The debug config stops NPCs from moving, so the chicken stays in the target cell.
			// The untouched Wood count of 100 shows the tap neither built a block nor used one.
			game.SpawnNpc(ENpcType.Chicken, new Vector3(0, 0, 1));
			CScriptableSingleton<CConfigDebug>.Instance.npcState = EMovingState.None;
			Look(0, 60);
			bar.SelectItem(EBlockType.Wood);
			Tap();
			Assert.Null(BlockAt(0, 1, 1));
			Assert.Equal(100, player.GetAmountItem(EBlockType.Wood));
		}

		[Fact]
		public void MiningBreaksTheBlockAndGivesIt() {
			// An empty hand at pitch 60 aims at the grass block at (0,0,1). Two taps leave health
			// 1 and the slider at 1/3, so the block starts at 3 and each tap takes 1. The third
			// tap breaks it and adds one Grass.
			Look(0, 60);
			Tap();
			Tap();
			Assert.Equal(1, BlockAt(0, 0, 1).DamageHandler.health);
			Assert.Equal(1f / 3f, Find<CHealthSlider>("HealthSlider").value, 3);
			Tap();
			Assert.Null(BlockAt(0, 0, 1));
			Assert.Equal(1, player.GetAmountItem(EBlockType.Grass));
		}

		[Fact]
		public void HoldingMinesOverAndOver() {
			// Keeping the pointer down for 1.5 seconds repeats the action often enough to break
			// the same grass block without separate taps.
			Look(0, 60);
			Input.SetPointer(true, new Vector2(400, 240));
			Wait(1.5f);
			Input.SetPointer(false, new Vector2(400, 240));
			Assert.Null(BlockAt(0, 0, 1));
			Assert.Equal(1, player.GetAmountItem(EBlockType.Grass));
		}

		[Fact]
		public void TheLastBuiltBlockGoesAtOnceOnlyForAWhile() {
			// The first wood block, hit right after it is built, vanishes at once. Two more are
			// then built 5.5 seconds apart and hit 5.5 seconds after the second one. Both only
			// lose health and read 4.
			Look(0, 60);
			bar.SelectItem(EBlockType.Wood);
			Tap();
			bar.SelectItem(EBlockType.None);
			Tap();
			Assert.Null(BlockAt(0, 1, 1));
			bar.SelectItem(EBlockType.Wood);
			Tap();
			Wait(5.5f);
			Look(0, 15);
			Tap();
			Wait(5.5f);
			bar.SelectItem(EBlockType.None);
			Tap();
			Assert.Equal(4, BlockAt(0, 2, 1).DamageHandler.health);
			Look(0, 60);
			Tap();
			Assert.Equal(4, BlockAt(0, 1, 1).DamageHandler.health);
		}

		[Fact]
		public void WeaponHitsAnNpcThroughItsSwing() {
			// The cow stands two cells ahead. The output captured during Tap must name the axe
			// sound, and the cow must read 18 health with blood playing.
			CNpcBase cow = game.SpawnNpc(ENpcType.Cow, new Vector3(0, 0, 2));
			Look(0, 10);
			bar.SelectItem(EBlockType.StoneAxe);
			string output = Output(Tap);
			Assert.Contains("Sound: Weapon.Axe", output);
			Assert.Equal(18, cow.damageHandler.health);
			Assert.True(Find<ParticleSystem>("BloodParticles").isPlaying);
			// Taking 17 from 18 leaves the cow at 1. It is put back at its spawn point so the next
			// tap aims at it again. After 2.5 seconds, Unity's overloaded equality reports the
			// destroyed object as null.
			cow.damageHandler.ApplyDamage(17, new DamageSource());
			cow.transform.position = new Vector3(0, 0, 2);
			Assert.Contains("Sound: Player.NpcKilled", Output(Tap));
			Assert.True(cow.dead);
			Wait(2.5f);
			Assert.True(cow == null);
		}

		[Fact]
		public void ToolsNamedTwiceSwingAndHitWithTheirPairsStats() {
			// Each pass selects a tool, puts the zombie back at the same spot, hits it at pitch 10
			// and then the ground at pitch 60. After three passes the zombie must read 14 and
			// exactly one Grass must have been collected.
			CNpcBase zombie = game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 2));
			player.AddItem(EBlockType.StonePickAxe, 1);
			player.AddItem(EBlockType.StoneHammer, 1);
			foreach (EBlockType tool in new[] { EBlockType.Craft, EBlockType.StonePickAxe, EBlockType.StoneHammer }) {
				bar.SelectItem(tool);
				zombie.transform.position = new Vector3(0, 0, 2);
				Look(0, 10);
				Tap();
				Look(0, 60);
				Tap();
			}
			Assert.Equal(14, zombie.damageHandler.health);
			Assert.Equal(1, player.GetAmountItem(EBlockType.Grass));
		}

		[Fact]
		public void BowUsesTheMatchingArrowAndSaysWhenThereIsNone() {
			// The zombie is six cells away, and the extra half-second wait comes before the
			// checks. One shot drops StoneArrow from 30 to 29 and leaves the zombie at 15.
			CNpcBase zombie = game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 6));
			Look(0, 5);
			bar.SelectItem(EBlockType.StoneBow);
			Tap();
			Wait(0.5f);
			Assert.Equal(29, player.GetAmountItem(EBlockType.StoneArrow));
			Assert.Equal(15, zombie.damageHandler.health);

			// With every arrow removed, the tap shows the out-of-arrows tooltip and deals no
			// damage.
			player.RemoveItem(EBlockType.StoneArrow, 29);
			Tap();
			Assert.Equal("Out of stone arrows", Find<Text>("TooltipText").text);
			Assert.Equal(15, zombie.damageHandler.health);
		}

		[Fact]
		public void ArrowIsGivenBackWhenTheShotIsBlocked() {
			// The stone at (0,2,1) sits right in front of a level aim and blocks the shot. The
			// single IronArrow is back at 1 and StoneArrow stays at 30, so the iron bow used its
			// own arrow.
			game.world.CreateBlock(EBlockType.Stones, 0, 2, 1, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			Look(0, 0);
			player.AddItem(EBlockType.IronBow, 1);
			player.AddItem(EBlockType.IronArrow, 1);
			bar.SelectItem(EBlockType.IronBow);
			Tap();
			Wait(0.5f);
			Assert.Equal(1, player.GetAmountItem(EBlockType.IronArrow));
			Assert.Equal(30, player.GetAmountItem(EBlockType.StoneArrow));
		}

		[Fact]
		public void FoodHealsOrHurtsAndIsUsedUp() {
			// Eating an apple at full health still uses it up: 2 becomes 1 and health stays 100.
			// From 85 an apple gives 95, so +10. GainHealth(50) stops at 100. Rotten flesh takes 5
			// and is used up, and a further tap with none left changes nothing.
			player.AddItem(EBlockType.Apple, 2);
			player.AddItem(EBlockType.RottenFlesh, 1);
			bar.SelectItem(EBlockType.Apple);
			Tap();
			Assert.Equal(100, player.damageHandler.health);
			Assert.Equal(1, player.GetAmountItem(EBlockType.Apple));
			player.GetDamage(15);
			Tap();
			Assert.Equal(95, player.damageHandler.health);
			player.GainHealth(50);
			Assert.Equal(100, player.damageHandler.health);
			bar.SelectItem(EBlockType.RottenFlesh);
			Tap();
			Assert.Equal(95, player.damageHandler.health);
			Assert.Equal(0, player.GetAmountItem(EBlockType.RottenFlesh));
			Tap();
			Assert.Equal(95, player.damageHandler.health);
		}

		[Fact]
		public void TapOpensChestsFurnacesAndDoors() {
			CInGameManager menus = game.inGameManager;
			// Each Wait(0.1f) after CreateBlock lets frames run so the aim ray can hit the new
			// block.
			game.world.CreateBlock(EBlockType.Chest, 0, 1, 2, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			game.world.GetChest(new CPosition3(0, 1, 2)).items[EBlockType.Coal] = 4;
			Wait(0.1f);
			Look(0, 30);
			// Pitch 30 aims at the chest at (0,1,2). The tap opens ChestMenu listing "Coal x4" as
			// a menu that does not pause, and ToogleMenu closes it again.
			Tap();
			Assert.Equal("ChestMenu", menus.GetActualMenu());
			Assert.Equal("Coal x4", Engine.FindObject("ChestItem_Coal").GetComponentInChildren<Text>().text);
			Assert.True(menus.IsInNotPausedMenu);
			Find<CChestMenu>("ChestMenu").ToogleMenu();
			Wait(0.1f);
			Assert.False(menus.IsInNotPausedMenu);
			Tap();
			Assert.Equal(1, Find<CChestMenuScript>("ChestMenu").itemCount);
			// Recreating the chest through DiskLoader at the same cell drops the coal. After one
			// apple is added, the reopened menu shows one item and no coal entry.
			game.world.CreateBlock(EBlockType.Chest, 0, 1, 2, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			Find<CChestMenu>("ChestMenu").ToogleMenu();
			Wait(0.1f);
			game.world.GetChest(new CPosition3(0, 1, 2)).items[EBlockType.Apple] = 1;
			Tap();
			Assert.True(Engine.FindObject("ChestItem_Coal") == null);
			Assert.Equal(1, Find<CChestMenuScript>("ChestMenu").itemCount);
			Find<CChestMenu>("ChestMenu").ToogleMenu();
			Wait(0.1f);

			game.world.CreateBlock(EBlockType.Furnace, 0, 1, 2, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			Wait(0.1f);
			// Tapping a furnace opens CrossMenu and moves the bar to slot 5.
			Tap();
			Assert.Equal("CrossMenu", menus.GetActualMenu());
			Assert.Equal(5, bar.selectedSlot);
			menus.CloseActualMenu(true);
			Wait(0.1f);

			CBlock door = game.world.CreateBlock(EBlockType.DoorWood, 0, 1, 2, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			Wait(0.1f);
			// Each tap on the door flips it: the first opens it with the door sound, and the
			// second closes it.
			Assert.Contains("Sound: Others.Doors", Output(Tap));
			Assert.True(door.isOpen);
			Tap();
			Assert.False(door.isOpen);
		}

		[Fact]
		public void WaterOverTheHeadTurnsTheFilterOn() {
			Image filter = Find<Image>("Filter");
			// Water at (0,2,0) sets the filter alpha to 0.2 and the field of view to 90. Turning
			// that block into dirt brings them back to 0 and 85.
			CBlock water = game.world.CreateBlock(EBlockType.Water01, 0, 2, 0, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			Wait(0.1f);
			Assert.Equal(0.2f, filter.color.a, 3);
			Assert.Equal(90f, Camera.main.fieldOfView);
			water.SetBlock(EBlockType.Dirt);
			Wait(0.1f);
			Assert.Equal(0f, filter.color.a, 3);
			Assert.Equal(85f, Camera.main.fieldOfView);
		}

		[Fact]
		public void SpritesAndTexturesAreCutFromTheAtlases() {
			CSpriteCache cache = Find<CSpriteCache>("SpriteCache");
			// The private atlas is read through reflection so the test can mark one known pixel.
			Texture2D atlas = (Texture2D) typeof(CSpriteCache).GetField("atlasTexture", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cache);
			atlas.SetPixel(64, 128, Color.red);
			// The rect is in atlas fractions. x 0.25 → 64 and y 0.5 → 128 mean a 256×256 atlas,
			// and width 0.25 → 64. The cut texture's pixel (0,0) is the red pixel set at (64,128),
			// and its neighbour is not red.
			Sprite sprite = cache.GetSprite(new Rect(0.25f, 0.5f, 0.25f, 0.25f));
			Assert.Equal(64f, sprite.rect.x);
			Assert.Equal(128f, sprite.rect.y);
			Assert.Equal(64f, sprite.rect.width);
			Texture2D cut = cache.GetTexture(new Rect(0.25f, 0.5f, 0.25f, 0.25f));
			Assert.Equal(64, cut.width);
			Assert.Equal(1f, cut.GetPixel(0, 0).r);
			Assert.Equal(0f, cut.GetPixel(1, 0).r);
		}
	}
}
