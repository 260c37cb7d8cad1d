/*
 * Keeps a table of how many enemies each game day brings, spawns that many around the player, and
 * later clears out the previous day's wave. SpawnEnemies reads the current day and HideEnemies
 * reads the day before. Both return early when no in-game controller exists or the count is zero.
 */
namespace CraftingDead {
	using System.Collections.Generic;
	using SolvoTix;
	using UnityEngine;
	
	public class CEnemyWaveManager {
		/// <summary>
		/// Maps a day number to its enemy count; a day with no entry counts as zero.
		/// </summary>
		private readonly Dictionary<int, int> waves = new Dictionary<int, int>(new IntDictionaryComparer());

		public CEnemyWaveManager() {
		}
		
		public float distanceFromPlayer { get; set; }

		public int GetEnemyCount(int pDay) {
			int result;
			// TryGetValue leaves result at 0 when the day is missing, so unknown days spawn and
			// hide nothing.
			waves.TryGetValue(pDay, out result);
			
			return result;
		}

		public void Add(int pDay, int pCount) {
			waves.Add(pDay, pCount);
		}

		public void SpawnEnemies() {
			if (CSingleton<CInGameController>.IsNull) {
				return;
			}

			var enemyCount = GetEnemyCount(CSingleton<CInGameController>.Instance.dayController.dayCount);
			CDebug.Log($"{nameof(CEnemyWaveManager)}: generate {enemyCount} enemies:");

			if (enemyCount == 0) {
				return;
			}
			
			var playerPosition = CSingleton<CInGameController>.Instance.playerTransform.position;

			// Spawn ring radius is at least 10 and at most the width of the visible chunks.
			float radius = Mathf.Clamp(distanceFromPlayer, 10, CSingleton<CInGameController>.Instance.chunkRecycler.chunksVisibility * CConfigGame.World.C_CHUNK_SIZE);
			
			for (int i = 0; i < enemyCount; i++) {
				// The normalized direction only picks the angle, so each enemy lands exactly on
				// the ring of that radius in the XZ plane.
				var randomDirection = Random.insideUnitCircle.normalized;
				var position = playerPosition;
				position.x += randomDirection.x * radius;
				position.z += randomDirection.y * radius;
				// Height is one above the highest block in that column, so the enemy stands on the
				// terrain surface.
				position.y = CSingleton<CInGameController>.Instance.world.GetHighestBlock((int) position.x, (int) position.z) + 1;

				var enemy = CSingleton<CInGameController>.Instance.npcManager.GenerateRandomNPC(ENpcCategory.Enemy, position, true) as CEnemyNpc;
				if (enemy) {
					enemy.StartFollowPlayer();
					CDebug.Log($"    generated {enemy}", enemy.gameObject);
				}
				else {
					CDebug.LogWarning($"    could not generate enemy at {position}");
				}
			}
		}

		public void HideEnemies() {
			if (CSingleton<CInGameController>.IsNull) {
				return;
			}

			CDebug.Log($"{nameof(CEnemyWaveManager)}: hide enemies:");
			// The previous day's count caps how many idle enemies are removed.
			var enemyCount = GetEnemyCount(CSingleton<CInGameController>.Instance.dayController.dayCount - 1);

			if (enemyCount == 0) {
				return;
			}
			
			var enemyNpcs = CSingleton<CInGameController>.Instance.npcManager.GetNpcsByType<CEnemyNpc>(true);
			foreach (var enemyNpc in enemyNpcs) {
				// Enemies still chasing the player are turned back to walking instead of being
				// removed, and attacking ones are left alone. Any other enemy is removed until the
				// cap is used up, so a cap of 3 removes at most 3 even if more are idle.
				if (enemyNpc.movingState == EMovingState.Following) {
					CDebug.Log($"    stop following player: {enemyNpc}");
					enemyNpc.StopFollowingPlayer();
					enemyNpc.LookAtPlayer(true);
					enemyNpc.SetMovingState(EMovingState.Walking);
				}
				else if (enemyNpc.movingState != EMovingState.Attacking && enemyCount > 0) {
					CDebug.Log($"    remove: {enemyNpc}");
					enemyNpc.Remove();
					enemyCount--;
				}
			}
		}
	}
}
