/*
 * Runs NPC behaviour in the game scene through simulated time. It covers enemies that notice,
 * follow, attack, break blocks and turn to the player, ranged shots, animals that graze and flee,
 * night waves, the day-length switches, and the detour steps of a derived enemy. StartGame reloads
 * the scene and caches the controller, so debug switches must be set before it to take effect.
 * Distances to the player are measured on the ground plane.
 */
using System.Collections.Generic;
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests {
	/// <summary>
	/// Enemies, animals, waves and the player's touch, in the game scene.
	/// </summary>
	public class NpcTests : CTestScene {
		private CInGameController game;

		private void StartGame() {
			CSceneBuilder.Load("game");
			game = CSingleton<CInGameController>.Instance;
		}

		/// <summary>
		/// Drops the height difference so only horizontal distance counts, as in the wave ring
		/// check.
		/// </summary>
		private float DistanceToPlayer(Component pNpc) {
			Vector3 d = pNpc.transform.position - game.playerTransform.position;
			d.y = 0;
			return d.magnitude;
		}

		[Fact]
		public void EnemySeesFollowsAndHurtsThePlayerAtNightAndGivesUp() {
			StartGame();
			CNpcBase zombie = game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 8));
			Wait(1f);
			// In daylight a zombie 8 units away neither follows nor attacks. After StartNight it
			// reaches and hurts the player within 5 s, taking 10 to 30 health.
			Assert.NotEqual(EMovingState.Following, zombie.movingState);
			Assert.NotEqual(EMovingState.Attacking, zombie.movingState);
			game.dayController.StartNight();
			Wait(5f);
			Assert.Equal(EMovingState.Attacking, zombie.movingState);
			Assert.InRange(game.playerManager.damageHandler.health, 70, 90);
			// Moving the player to z -14 takes it out of the zombie's reach, and within 1.2 s the
			// zombie neither attacks nor follows.
			game.playerTransform.position = new Vector3(0, 1, -14);
			Wait(1.2f);
			Assert.NotEqual(EMovingState.Attacking, zombie.movingState);
			Assert.NotEqual(EMovingState.Following, zombie.movingState);
		}

		[Fact]
		public void RangedEnemyShootsArrowsAtThePlayer() {
			StartGame();
			CNpcBase skeleton = game.SpawnNpc(ENpcType.Skeleton, new Vector3(0, 0, 8));
			skeleton.SetLookingDirection(game.playerTransform.position);
			string output = Output(() => Wait(3f));
			Assert.Equal(EMovingState.Attacking, skeleton.movingState);
			// The skeleton attacks from range: it stays within half a unit of its spawn z 8, and
			// its arrow deals 5 damage.
			Assert.InRange(skeleton.transform.position.z, 7.5f, 8.5f);
			Assert.Contains("Arrow hit Player for 5", output);
			Assert.True(game.playerManager.damageHandler.health < 100);
		}

		[Fact]
		public void DeadEnemyAttacksNoMore() {
			StartGame();
			CNpcBase zombie = game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 4));
			zombie.SetLookingDirection(game.playerTransform.position);
			Wait(3f);
			Assert.Equal(EMovingState.Attacking, zombie.movingState);
			int health = game.playerManager.damageHandler.health;
			Assert.True(health < 100);
			// After this hit the zombie is dead, and over the next 1.5 s the player's health must
			// not drop further.
			zombie.GetDamage(new DamageInfo(1, EWeaponType.Knife, 0f, new DamageSource(game.playerTransform, game.playerManager)), true);
			Assert.True(zombie.dead);
			Wait(1.5f);
			Assert.Equal(health, game.playerManager.damageHandler.health);
		}

		[Fact]
		public void DebugSwitchesShortenOrStopTheDay() {
			CConfigDebug debug = CScriptableSingleton<CConfigDebug>.Instance;
			// With quick day and a day count of 3, night has started by 17.5 s and day 4 has begun
			// by 30.5 s.
			debug.dayNight = new CConfigDebug.DayNight(true) { quickDay = true, dayCount = 3 };
			StartGame();
			Assert.Equal(3, game.dayController.dayCount);
			Wait(17.5f);
			Assert.True(game.dayController.isNight);
			Wait(13f);
			Assert.True(game.dayController.isDay);
			Assert.Equal(4, game.dayController.dayCount);

			// Nonstop night keeps it dark past 31 s, and the day count stays at 1.
			debug.dayNight = new CConfigDebug.DayNight(true) { nonstopNight = true };
			StartGame();
			Wait(31f);
			Assert.True(game.dayController.isNight);
			Assert.Equal(1, game.dayController.dayCount);
		}

		[Fact]
		public void EnemyBreaksABlockBetweenItAndThePlayer() {
			StartGame();
			// Builds a wall of dirt 7 wide and 2 high at z 3, between the zombie at z 4 and the
			// player. After 8 s of night the upper block over x 0 must be gone.
			for (int x = -3; x <= 3; x++)
				for (int y = 1; y <= 2; y++)
					game.world.CreateBlock(EBlockType.Dirt, x, y, 3, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			CNpcBase zombie = game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 4));
			zombie.SetLookingDirection(game.playerTransform.position);
			game.dayController.StartNight();
			Wait(8f);
			Assert.Null(game.world.GetBlock(new CPosition3(0, 2, 3)));
		}

		/// <summary>
		/// A sheep walled in on the plain.
		/// </summary>
		private CNpcBase WalledSheep() {
			// Two-high stones on the square ring at ±3 around the origin keep the sheep inside a
			// small pen.
			for (int i = -3; i <= 3; i++)
				foreach (var cell in new[] { new Vector2(i, -3), new Vector2(i, 3), new Vector2(-3, i), new Vector2(3, i) })
					for (int y = 1; y <= 2; y++)
						game.world.CreateBlock(EBlockType.Stones, (int) cell.x, y, (int) cell.y, SDirectionInfo.defaultDirection, ESource.DiskLoader, null, 0);
			return game.SpawnNpc(ENpcType.Sheep, new Vector3(0, 0, 0));
		}

		/// <summary>
		/// Runs frames, with the player away, until the animal grazes.
		/// </summary>
		private void RunUntilGrazing(CNpcBase pAnimal) {
			// Moves the player to (10, 1, 10), outside the pen, so the animal ignores it. Up to
			// 9000 frames are allowed for its random choices to reach Eating.
			game.playerTransform.position = new Vector3(10, 1, 10);
			for (int i = 0; i < 9000 && pAnimal.movingState != EMovingState.Eating; i++)
				Engine.RunFrame(CSceneBuilder.FRAME);
			Assert.Equal(EMovingState.Eating, pAnimal.movingState);
		}

		[Fact]
		public void AnimalGrazesGrassToDirtAndItGrowsBack() {
			StartGame();
			CNpcBase sheep = WalledSheep();
			RunUntilGrazing(sheep);
			// The block under the sheep must turn from grass to dirt once eaten, after which the
			// sheep stops eating. 10.5 s later the block is grass again.
			var grazed = (CPosition3) sheep.transform.position;
			for (int i = 0; i < 9000 && game.world.GetBlock(grazed).type == EBlockType.Grass; i++)
				Engine.RunFrame(CSceneBuilder.FRAME);
			Assert.Equal(EBlockType.Dirt, game.world.GetBlock(grazed).type);
			Assert.NotEqual(EMovingState.Eating, sheep.movingState);
			Wait(10.5f);
			Assert.Equal(EBlockType.Grass, game.world.GetBlock(grazed).type);
		}

		[Fact]
		public void AnimalFleesItsAttacker() {
			StartGame();
			CNpcBase cow = game.SpawnNpc(ENpcType.Cow, new Vector3(0, 0, 3));
			cow.GetDamage(CConfigWeapons.C_HAND_WEAPON_INFO.CreateDamageInfo(game.playerTransform, game.playerManager));
			Wait(1f);
			Assert.Equal(EMovingState.Running, cow.movingState);
			Assert.True(cow.transform.position.z > 4.5f);
		}

		[Fact]
		public void AnimalAttackedWhileGrazingFleesAndGrazesAgain() {
			StartGame();
			CNpcBase sheep = WalledSheep();
			RunUntilGrazing(sheep);
			// The player stands inside the pen when the hit lands. One frame later the sheep is
			// running, and grazing must still resume afterwards.
			game.playerTransform.position = new Vector3(1, 1, 1);
			sheep.GetDamage(CConfigWeapons.C_HAND_WEAPON_INFO.CreateDamageInfo(game.playerTransform, game.playerManager));
			Engine.RunFrame(CSceneBuilder.FRAME);
			Assert.Equal(EMovingState.Running, sheep.movingState);
			RunUntilGrazing(sheep);
		}

		[Fact]
		public void WaveSpawnsAroundThePlayerAtNightAndLeavesAtDay() {
			CScriptableSingleton<CConfigDebug>.Instance.dayNight = new CConfigDebug.DayNight(true) { dayCount = 7 };
			StartGame();
			game.dayController.StartNight();
			List<CEnemyNpc> wave = game.npcManager.GetNpcsByType<CEnemyNpc>(true);
			// On day 7 the wave has eight enemies, each 20 units from the player on the ground
			// plane, and each with a generator level no higher than 7.
			Assert.Equal(8, wave.Count);
			foreach (CEnemyNpc enemy in wave) {
				Assert.InRange(DistanceToPlayer(enemy), 19.9f, 20.1f);
				Assert.True(CConfigNPC.npcGeneratorData[enemy.npcType].level <= 7);
			}
			Wait(1f);
			game.dayController.StartDay();
			// StartDay counts the day up from 7 to 8, and within 0.1 s the wave's enemies are
			// gone.
			Assert.Equal(8, game.dayController.dayCount);
			Wait(0.1f);
			Assert.Empty(game.npcManager.GetNpcsByType<CEnemyNpc>(false));
		}

		[Fact]
		public void FollowingEnemiesAreReleasedAtDayAndAttackersStay() {
			CScriptableSingleton<CConfigDebug>.Instance.dayNight = new CConfigDebug.DayNight(true) { dayCount = 2 };
			StartGame();
			CNpcBase attacker = game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 1.5f));
			attacker.SetMovingState(EMovingState.Attacking);
			CEnemyNpc follower = (CEnemyNpc) game.SpawnNpc(ENpcType.Bear, new Vector3(5, 0, 5));
			follower.StartFollowPlayer();
			float distance = DistanceToPlayer(follower);
			game.dayController.StartDay();
			// At daybreak the follower drops to Walking and moves away from the player, while the
			// zombie 1.5 units off keeps attacking. Both still count as enemies.
			Assert.Equal(EMovingState.Walking, follower.movingState);
			Assert.Equal(EMovingState.Attacking, attacker.movingState);
			Assert.Equal(2, game.npcManager.GetNpcsByType<CEnemyNpc>(true).Count);
			Wait(1f);
			Assert.Equal(EMovingState.Walking, follower.movingState);
			Assert.True(DistanceToPlayer(follower) > distance);
		}

		[Fact]
		public void EnemyTouchingThePlayerTurnsToIt() {
			StartGame();
			CNpcBase zombie = game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 3));
			Engine.RunFrame(CSceneBuilder.FRAME);
			// Spawned in front of the player, the zombie faces +z. Moved to 0.8 units from the
			// player, it turns within one frame to face -z, toward the player.
			Assert.True(zombie.transform.forward.z > 0.9f);
			zombie.transform.position = new Vector3(0, 0, 0.8f);
			Engine.RunFrame(CSceneBuilder.FRAME);
			Assert.True(zombie.transform.forward.z < -0.9f);
		}

		[Fact]
		public void VisibilityGrowsAtNightByDayCount() {
			StartGame();
			var zombie = (CEnemyNpc) game.SpawnNpc(ENpcType.Zombie, new Vector3(0, 0, 8));
			// With true the range is 10 at day count 4. With false it is 12.5, 15 and 20 for
			// counts 1, 2 and 5, and count 6 gives 12.5 again.
			Assert.Equal(10f, zombie.GetVisibilityDistance(true, 4));
			Assert.Equal(12.5f, zombie.GetVisibilityDistance(false, 1));
			Assert.Equal(15f, zombie.GetVisibilityDistance(false, 2));
			Assert.Equal(20f, zombie.GetVisibilityDistance(false, 5));
			Assert.Equal(12.5f, zombie.GetVisibilityDistance(false, 6));
		}

		[Fact]
		public void WaveSizesByDay() {
			CEnemyWaveManager waves = CConfigNPC.enemyWaveManager;
			// Wave sizes per day are 0 on day 1, 5 on day 6, 8 on day 7, 2 on day 8, 17 on day 14
			// and 0 on day 99, so the size does not grow steadily with the day.
			Assert.Equal(0, waves.GetEnemyCount(1));
			Assert.Equal(5, waves.GetEnemyCount(6));
			Assert.Equal(8, waves.GetEnemyCount(7));
			Assert.Equal(2, waves.GetEnemyCount(8));
			Assert.Equal(17, waves.GetEnemyCount(14));
			Assert.Equal(0, waves.GetEnemyCount(99));
		}

		/// <summary>
		/// Exposes the protected pathfinding mode and the detour and decision steps so the test can
		/// call them directly.
		/// </summary>
		private class CTestEnemy : CEnemyNpc {
			public int mode { get { return pathfindingMode; } set { pathfindingMode = value; } }
			public void Detour() { FindOtherWay(); }
			public void Decide() { MakeRandomDecision(true); }
		}

		[Fact]
		public void DetourTurnsInStepsThenGivesUp() {
			StartGame();
			var go = new GameObject("Tester");
			go.SetActive(false);
			go.layer = Layer.NPC;
			go.AddComponent<BoxCollider>().size = new Vector3(0.8f, 2f, 0.8f);
			go.AddComponent<Animator>();
			CTestEnemy enemy = go.AddComponent<CTestEnemy>();
			go.transform.position = new Vector3(0, 0, 5);
			go.SetActive(true);
			Engine.RunFrame(CSceneBuilder.FRAME);
			// One frame lets the enemy start. Disabling it afterwards stops later updates from
			// changing the mode or rotation between the direct calls.
			enemy.enabled = false;
			go.transform.rotation = Quaternion.identity;
			enemy.mode = 0;
			// Starting from mode 0, each detour lowers the yaw by 45 and adds one to the mode:
			// 315, 270, 225 and 180 with modes 2 to 5. The fifth call gives up and sets the mode
			// back to 0.
			for (int step = 1; step <= 4; step++) {
				enemy.Detour();
				Assert.Equal(step + 1, enemy.mode);
				Assert.Equal(360f - 45f * step, go.transform.eulerAngles.y, 2);
			}
			enemy.Detour();
			Assert.Equal(0, enemy.mode);
			// From mode -11 the next detour gives -1 with yaw 135, and from 0 after that it gives
			// -2.
			enemy.mode = -11;
			enemy.Detour();
			Assert.Equal(-1, enemy.mode);
			Assert.Equal(135f, go.transform.eulerAngles.y, 2);
			enemy.mode = 0;
			enemy.Detour();
			Assert.Equal(-2, enemy.mode);

			// A standing enemy's random decision, made with true, switches it to Walking.
			enemy.SetMovingState(EMovingState.Standing);
			enemy.Decide();
			Assert.Equal(EMovingState.Walking, enemy.movingState);
		}
	}
}
