/*
 * Tests a CWorld built directly, without a scene, through block creation, damage, doors, chests,
 * raycasts and tree generation. Make wraps CreateBlock with the default direction and the Player
 * source unless another source is passed, because the source decides whether an occupied cell may
 * be overwritten.
 */
using CraftingDead;
using Host;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace Tests {
	/// <summary>
	/// The world model: blocks, damage, doors, chests, trees, and the colliders that rays see.
	/// </summary>
	public class WorldTests : CTestScene {
		private readonly CWorld world = new CWorld();
		/// <summary>
		/// Two points of hand damage per hit. Stones read 6 after the first hit, so they start at 8
		/// and break on the fourth hit.
		/// </summary>
		private static readonly DamageInfo HIT = new DamageInfo(2, EWeaponType.Hand, 0f, null);

		private CBlock Make(EBlockType pType, int pX, int pY, int pZ, ESource pSource = ESource.Player) {
			return world.CreateBlock(pType, pX, pY, pZ, SDirectionInfo.defaultDirection, pSource, null, 0);
		}

		[Fact]
		public void BlocksAreMadeOnlyInFreeCellsInsideTheWorld() {
			// Player and TreeGenerator sources cannot fill an occupied cell, but DiskLoader
			// replaces the block there. y 64 and x 1000 are refused, and so is Apple.
			// GetHighestBlock gives a column's top y, or -1 when the column is empty.
			CBlock block = Make(EBlockType.Stones, 3, 4, -12);
			Assert.Same(block, world.GetBlock(new CPosition3(3, 4, -12)));
			Assert.Equal(new CPosition3(3, 4, -12), block.globalPosition);
			Assert.Null(Make(EBlockType.Dirt, 3, 4, -12));
			Assert.Null(Make(EBlockType.Dirt, 3, 4, -12, ESource.TreeGenerator));
			Assert.Equal(EBlockType.Dirt, Make(EBlockType.Dirt, 3, 4, -12, ESource.DiskLoader).type);
			Assert.Null(Make(EBlockType.Dirt, 0, 64, 0));
			Assert.Null(Make(EBlockType.Dirt, 1000, 1, 0));
			Assert.Null(Make(EBlockType.Apple, 0, 1, 0));
			Assert.Equal(4, world.GetHighestBlock(3, -12));
			Assert.Equal(-1, world.GetHighestBlock(0, 0));
		}

		[Fact]
		public void DamageBreaksABlockWhenItsHealthIsGoneOrAtOnce() {
			CBlock stone = Make(EBlockType.Stones, 0, 1, 0);
			Assert.False(stone.GetDamage(HIT, false));
			Assert.Equal(6, stone.DamageHandler.health);
			// The first call returns false, so both sides of the OR run. These are hits two and
			// three.
			Assert.False(stone.GetDamage(HIT, false) || stone.GetDamage(HIT, false));
			Assert.True(stone.GetDamage(HIT, false));
			Assert.Null(world.GetBlock(new CPosition3(0, 1, 0)));
			Assert.True(Make(EBlockType.Stones, 0, 1, 0).GetDamage(HIT, true));
			Assert.Null(world.GetBlock(new CPosition3(0, 1, 0)));
		}

		[Fact]
		public void DoorFillsTwoCellsOpensClosesAndBreaksWhole() {
			// A door takes its own cell plus a Placeholder above that points back to it. A door at
			// y 0 is refused because y 1 is taken. Either cell toggles the door, and breaking it
			// clears both.
			CBlock door = Make(EBlockType.DoorIron, 0, 1, 0);
			CBlock top = world.GetBlock(new CPosition3(0, 2, 0));
			Assert.Equal(EBlockType.Placeholder, top.type);
			Assert.Same(door, top.parentBlock);
			Assert.Null(Make(EBlockType.DoorWood, 0, 0, 0));
			world.InverseDoorOpen(new CPosition3(0, 2, 0));
			Assert.True(door.isOpen);
			Assert.False(top.isSolid);
			world.InverseDoorOpen(new CPosition3(0, 1, 0));
			Assert.True(door.isSolid && top.isSolid);
			Assert.True(door.GetDamage(HIT, true));
			Assert.Null(world.GetBlock(new CPosition3(0, 2, 0)));
		}

		[Fact]
		public void ChestsAreKeptByPositionUntilTheirBlockGoes() {
			// Contents are looked up by position, and a different cell gets a different chest.
			// Once the block breaks, the same cell gives back an empty chest.
			CBlock chest = Make(EBlockType.Chest, 2, 1, 2);
			CObjectChest content = world.GetChest(chest.globalPosition);
			content.items[EBlockType.Coal] = 3;
			Assert.Same(content, world.GetChest(new CPosition3(2, 1, 2)));
			Assert.NotSame(content, world.GetChest(new CPosition3(3, 1, 2)));
			chest.GetDamage(HIT, true);
			Assert.Empty(world.GetChest(new CPosition3(2, 1, 2)).items);
		}

		[Fact]
		public void RaysSeeBlocksAfterTheChunkUpdates() {
			// Blocks get colliders only after a frame runs. The grass top at y 0.5 means a unit
			// block centred on its cell. Water is missed even when triggers are allowed. The torch
			// is missed with triggers ignored but hit by the plain Raycast overload.
			Make(EBlockType.Grass, 0, 0, 0);
			Make(EBlockType.Water01, 0, 0, 3);
			Make(EBlockType.Torch, 0, 0, 6);
			RaycastHit hit;
			Assert.False(Physics.Raycast(new Vector3(0, 5, 0), new Vector3(0, -1, 0), out hit, 10, LayerMasks.All, QueryTriggerInteraction.Ignore));
			Engine.RunFrame(CSceneBuilder.FRAME);
			Assert.True(Physics.Raycast(new Vector3(0, 5, 0), new Vector3(0, -1, 0), out hit, 10, LayerMasks.All, QueryTriggerInteraction.Ignore));
			Assert.Equal(0.5f, hit.point.y, 3);
			Assert.Equal(EBlockType.Grass, ((CBlock) CUtility.GetDamagedObjectInfo(hit, world).damageable).type);
			Assert.False(Physics.Raycast(new Vector3(0, 5, 3), new Vector3(0, -1, 0), out hit, 10, LayerMasks.All, QueryTriggerInteraction.Collide));
			Assert.False(Physics.Raycast(new Vector3(0, 5, 6), new Vector3(0, -1, 0), out hit, 10, LayerMasks.All, QueryTriggerInteraction.Ignore));
			Assert.True(Physics.Raycast(new Ray(new Vector3(0, 5, 6), new Vector3(0, -1, 0)), out hit, 10));
		}

		[Fact]
		public void TreesGrowWholeOnGrassOrGroundAndNeverHalfPlaced() {
			// On grass, a trunk height of 3 fills y 1 to 3 and leaves reach y 4.
			var trees = new CTreeGenerator(world);
			Make(EBlockType.Grass, 0, 0, 0);
			trees.GenerateTree(0, 1, 0, 3, 1, EBlockType.Oak, EBlockType.Leafs1);
			for (int y = 1; y <= 3; y++)
				Assert.Equal(EBlockType.Oak, world.GetBlock(new CPosition3(0, y, 0)).type);
			Assert.Equal(EBlockType.Leafs1, world.GetBlock(new CPosition3(0, 4, 0)).type);

			Make(EBlockType.Ground, 10, 0, 10);
			// The stone at (10,4,10) blocks the tree, so neither a trunk nor a leaf is placed. The
			// same tree grows once the stone is removed.
			Make(EBlockType.Stones, 10, 4, 10);
			trees.GenerateTree(10, 1, 10, 3, 1, EBlockType.Birch, EBlockType.Leafs2);
			Assert.Null(world.GetBlock(new CPosition3(10, 1, 10)));
			Assert.Null(world.GetBlock(new CPosition3(11, 4, 10)));
			world.RemoveBlock(new CPosition3(10, 4, 10));
			trees.GenerateTree(10, 1, 10, 3, 1, EBlockType.Birch, EBlockType.Leafs2);
			Assert.Equal(EBlockType.Birch, world.GetBlock(new CPosition3(10, 1, 10)).type);

			// A random tree on dirt does not grow, and neither does a tree with no block under it.
			Make(EBlockType.Dirt, -10, 0, -10);
			trees.GenerateRandomTree(-10, 1, -10);
			Assert.Null(world.GetBlock(new CPosition3(-10, 1, -10)));
			trees.GenerateTree(5, 1, -5, 3, 1, EBlockType.Oak, EBlockType.Leafs1);
			Assert.Null(world.GetBlock(new CPosition3(5, 1, -5)));
			CScriptableSingleton<CConfigDebug>.Instance.noGenerateTrees = true;
			trees.GenerateRandomTree(0, 1, 20);
			Assert.Null(world.GetBlock(new CPosition3(0, 1, 20)));
		}
	}
}
