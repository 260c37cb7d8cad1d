/*
 * Builds a tree of log and leaf blocks in a CWorld, with a size drawn at random from a weighted
 * table. GenerateTree first collects every trunk and leaf position into two shared lists, checking
 * each one against the world. It creates blocks only if all of those cells were empty, so a tree
 * is placed whole or not at all. The lists are instance fields cleared on each call, so one
 * generator must not build two trees at once.
 */
namespace CraftingDead {
	using SolvoTix;
	using UnityEngine;
    using System.Collections.Generic;
	
	public class CTreeGenerator {
		private CWorld world;

		private const float smallTreeProbability = 0.6f;
		private const float mediumTreeProbability = 0.25f;

		/// <summary>
		/// Scratch lists reused across GenerateTree calls; they hold the planned trunk and leaf
		/// cells until the commit step.
		/// </summary>
		private List<CPosition3> leafs;
		private List<CPosition3> woods;

		public static readonly EBlockType[] leafsBlocks = new[] { EBlockType.Leafs1, EBlockType.Leafs2, EBlockType.Leafs3 };
		public static readonly EBlockType[] logBlocks = new[] { 
			EBlockType.Oak, 
			EBlockType.BigOak, 
			EBlockType.Birch, 
			EBlockType.TreeJungle, 
			EBlockType.Spruce 
		};

		/// <summary>
		/// Each entry is a trunk height and a leaf step, passed to GenerateTree as pTrunkHeight and
		/// pLeafsDifHeight.
		/// </summary>
		public static readonly Tuple<int, int>[] treeTypes = new [] {
			new Tuple<int, int>(1, 1), // small wood
			new Tuple<int, int>(2, 1), // small wood
			new Tuple<int, int>(3, 1), // small wood
			new Tuple<int, int>(4, 1), // small wood
			new Tuple<int, int>(4, 2), // small wood

			new Tuple<int, int>(5, 1), // medium wood
			new Tuple<int, int>(5, 2), // medium wood
			new Tuple<int, int>(6, 1), // medium wood

			new Tuple<int, int>(6, 2), // large wood
			new Tuple<int, int>(7, 1), // large wood
			new Tuple<int, int>(7, 2), // large wood
			new Tuple<int, int>(8, 1), // large wood
			new Tuple<int, int>(8, 2), // large wood
			new Tuple<int, int>(9, 1), // large wood
			new Tuple<int, int>(9, 2), // large wood
			new Tuple<int, int>(10, 1), // large wood
			new Tuple<int, int>(10, 2), // large wood
			new Tuple<int, int>(11, 1), // large wood
			new Tuple<int, int>(11, 2), // large wood
			new Tuple<int, int>(12, 1), // large wood
			new Tuple<int, int>(12, 2), // large wood
		};

		public CTreeGenerator(CWorld pWorld) {
			world = pWorld;

			leafs = new List<CPosition3>(32);
			woods = new List<CPosition3>(32);
		}

		/// <summary>
		/// The second branch draws a fresh value, so small trees come up 60% of the time, medium
		/// 40% × 85% = 34%, and large 40% × 15% = 6%.
		/// </summary>
		private Tuple<int, int> GetTreeType() {
			if (Random.value <= smallTreeProbability)
				return treeTypes[Random.Range(0, 5)];
			else if (Random.value <= 0.85f)
				return treeTypes[Random.Range(5, 8)];
			else {
				// Draws any of the large entries, from index 8 to the last.
				return treeTypes[Random.Range(8, treeTypes.Length)];
			}
		}

		public void GenerateRandomTree(int x, int y, int z) {
			if (CScriptableSingleton<CConfigDebug>.Instance.noGenerateTrees)
				return;

			var treeType = GetTreeType();

			GenerateTree(x, y, z, treeType.Item1, treeType.Item2, logBlocks.RandomValue(), leafsBlocks.RandomValue());
		}

		/// <summary>
		/// Generate the tree whose trunk starts at X, Y, Z.
		/// </summary>
		/// <param name="pTrunkHeight">Trunk height.</param>
		/// <param name="pLeafsDifHeight">Leafs dif height.</param>
		public void GenerateTree(int x, int y, int z, int pTrunkHeight, int pLeafsDifHeight, EBlockType pTrunkType, EBlockType pLeafsType) {
			// Trees grow only on Grass or Ground; any other block below the trunk base, or none,
			// ends the call with nothing placed.
			CBlock ground = world.GetBlock(new CPosition3(x, y - 1, z), true);
			if (ground == null || (ground.type != EBlockType.Grass && ground.type != EBlockType.Ground))
				return;

			woods.Clear();
			leafs.Clear();

			int endY = y + pTrunkHeight;

			// Stays true only while every planned cell is empty; one occupied cell cancels the
			// whole tree.
			bool canPlant = true;

			while (y < endY)
				canPlant &= AddToListIfBlockNotExist(x, y++, z, woods);

			// Crown radius is the trunk height minus 0 to 3, but at least 1; a height of 5 with a
			// draw of 3 gives 2.
			int diffHeight = pTrunkHeight - Random.Range(0, 4);
			if (diffHeight < 1)
				diffHeight = 1;

			if (pTrunkHeight > 2) {
				// After the trunk loop, y is one past the top log, so this steps back to the top
				// log's level for a sparse layer where each cell has a 1 in 4 chance.
				y--;
				for (int i = -diffHeight; i <= diffHeight; i++) {
					if (Random.Range(0, 4) == 0)
						canPlant &= AddToListIfBlockNotExist(x, y, z + i, leafs);
				}
				// Column offset i allows z offsets up to diffHeight - i, so the cells form a
				// diamond with |dx| + |dz| ≤ diffHeight.
				int halfDiffHeight = diffHeight - 1;
				for (int i = 1; i <= diffHeight; i++) {
					for (int j = -halfDiffHeight; j <= halfDiffHeight; j++) {
						if (Random.Range(0, 4) == 0)
							canPlant &= AddToListIfBlockNotExist(x + i, y, z + j, leafs);

						if (Random.Range(0, 4) == 0)
							canPlant &= AddToListIfBlockNotExist(x + i, y, z - j, leafs);

						if (Random.Range(0, 4) == 0)
							canPlant &= AddToListIfBlockNotExist(x - i, y, z + j, leafs);

						if (Random.Range(0, 4) == 0)
							canPlant &= AddToListIfBlockNotExist(x - i, y, z - j, leafs);
					}
					halfDiffHeight--;
				}
				y++;
			}

			// Dense layers go one per level, each smaller by pLeafsDifHeight; radius 4 with step 2
			// gives layers of radius 4 and 2, then stops.
			while (diffHeight > 0) {
				for (int i = -diffHeight; i <= diffHeight; i++) {
					canPlant &= AddToListIfBlockNotExist(x, y, z + i, leafs);
				}

				int halfDiffHeight = diffHeight - 1;
				for (int i = 1; i <= diffHeight; i++) {
					for (int j = -halfDiffHeight; j <= halfDiffHeight; j++) {
						// j = 0 gives the same cell twice, and AddToListIfBlockNotExist checks
						// only the world, so the leaf list can hold duplicates.
						canPlant &= AddToListIfBlockNotExist(x + i, y, z + j, leafs);
						canPlant &= AddToListIfBlockNotExist(x + i, y, z - j, leafs);
						canPlant &= AddToListIfBlockNotExist(x - i, y, z + j, leafs);
						canPlant &= AddToListIfBlockNotExist(x - i, y, z - j, leafs);
					}
					// Adds one cell just past the diamond edge in a random quadrant for each
					// column, which roughens the outline.
					switch (Random.Range(0, 4)) {
						case 0:
							canPlant &= AddToListIfBlockNotExist(x + i, y, z + diffHeight - i + 1, leafs);
							break;
						case 1:
							canPlant &= AddToListIfBlockNotExist(x - i, y, z + diffHeight - i + 1, leafs);
							break;
						case 2:
							canPlant &= AddToListIfBlockNotExist(x + i, y, z - diffHeight + i - 1, leafs);
							break;
						case 3:
							canPlant &= AddToListIfBlockNotExist(x - i, y, z - diffHeight + i - 1, leafs);
							break;
					}
					halfDiffHeight--;
				}
				y++;
				diffHeight -= pLeafsDifHeight;
			}
			// A single leaf caps the top, one level above the last dense layer.
			canPlant &= AddToListIfBlockNotExist(x, y, z, leafs);

			if (canPlant) {
				CPosition3 pos;
				for (int i = 0; i < woods.Count; i++) {
					pos = woods[i];
					world.CreateBlock(pTrunkType, pos.x, pos.y, pos.z, SDirectionInfo.defaultDirection, ESource.TreeGenerator, null, 0);
				}
				for (int i = 0; i < leafs.Count; i++) {
					pos = leafs[i];
					world.CreateBlock(pLeafsType, pos.x, pos.y, pos.z, SDirectionInfo.defaultDirection, ESource.TreeGenerator, null, 0);
				}
			}
		}

		/// <summary>
		/// Records the position and returns true only when the world has no block there.
		/// </summary>
		private bool AddToListIfBlockNotExist(int pX, int pY, int pZ, List<CPosition3> pList) {
			var pos = new CPosition3(pX, pY, pZ);
			if (world.GetBlock(pos, true) == null) {
				pList.Add(pos);
				return true;
			}
			return false;
		}
	}
}
