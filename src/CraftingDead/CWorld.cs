namespace CraftingDead
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The loaded world: blocks kept in chunks of CConfigGame.World.C_CHUNK_SIZE cells within
    /// MIN_SIZE_BLOCKS..MAX_SIZE_BLOCKS, and the chests.
    /// </summary>
    public class CWorld
    {
        private readonly Dictionary<CPosition3, CChunk> chunks = new Dictionary<CPosition3, CChunk>();

        public CObjectChest currentChest { get; set; }
        public Dictionary<CPosition3, CObjectChest> chestMap { get; private set; }

        public CWorld()
        {
            chestMap = new Dictionary<CPosition3, CObjectChest>();
        }

        private static CPosition3 ChunkKey(CPosition3 pPosition)
        {
            const int size = CConfigGame.World.C_CHUNK_SIZE;
            return new CPosition3(Mathf.FloorToInt((float) pPosition.x / size), Mathf.FloorToInt((float) pPosition.y / size), Mathf.FloorToInt((float) pPosition.z / size));
        }

        public static bool IsInWorld(CPosition3 pPosition)
        {
            CPosition3 min = CConfigGame.World.MIN_SIZE_BLOCKS, max = CConfigGame.World.MAX_SIZE_BLOCKS;
            return pPosition.x >= min.x && pPosition.x <= max.x && pPosition.y >= min.y && pPosition.y <= max.y && pPosition.z >= min.z && pPosition.z <= max.z;
        }

        public CChunk GetChunkByWorldPosition(CPosition3 pPosition)
        {
            CChunk chunk;
            chunks.TryGetValue(ChunkKey(pPosition), out chunk);
            return chunk;
        }

        private CChunk GetOrCreateChunk(CPosition3 pPosition)
        {
            CChunk chunk = GetChunkByWorldPosition(pPosition);
            if (chunk == null)
            {
                CPosition3 key = ChunkKey(pPosition);
                // Chunks are root objects, so their colliders' world boxes are quick to compute.
                var go = new GameObject("Chunk" + key);
                chunk = go.AddComponent<CChunk>();
                chunk.world = this;
                chunks[key] = chunk;
            }
            return chunk;
        }

        /// <summary>
        /// The block in the cell, or null. Positions are world cells (pGlobal: the only kind this
        /// world takes).
        /// </summary>
        public CBlock GetBlock(CPosition3 pPosition, bool pGlobal = true)
        {
            CChunk chunk = GetChunkByWorldPosition(pPosition);
            CBlock block = null;
            if (chunk != null)
            {
                chunk.blocks.TryGetValue(pPosition, out block);
            }
            return block;
        }

        /// <summary>
        /// Column top: the highest cell with a block, or one below the world when there is none.
        /// </summary>
        public int GetHighestBlock(int pX, int pZ)
        {
            for (int y = CConfigGame.World.MAX_SIZE_BLOCKS.y; y >= CConfigGame.World.MIN_SIZE_BLOCKS.y; y--)
            {
                if (GetBlock(new CPosition3(pX, y, pZ)) != null)
                {
                    return y;
                }
            }
            return CConfigGame.World.MIN_SIZE_BLOCKS.y - 1;
        }

        public CBlock CreateBlock(EBlockType pType, CPosition3 pPosition, SDirectionInfo pDirection)
        {
            return CreateBlock(pType, pPosition.x, pPosition.y, pPosition.z, pDirection, ESource.Player, null, 0);
        }

        /// <summary>
        /// Makes a block of a buildable type (with the placeholders of a taller one) at pHealth, or
        /// full health for 0. An occupied cell is refused unless the source may overwrite it, and so
        /// is a cell outside the world; null then.
        /// </summary>
        public CBlock CreateBlock(EBlockType pType, int pX, int pY, int pZ, SDirectionInfo pDirection, ESource pSource, CBlock pParent, int pHealth)
        {
            var position = new CPosition3(pX, pY, pZ);
            CBlockDataBase data = CConfigBlocks.GetBlockData(pType);
            if (!IsInWorld(position) || data == null || (data.category != EBlockCategory.Block && !CConfigBlocks.IsBlockBillboard(data.category)))
            {
                return null;
            }
            var objectData = data as CGameObjectBlockData;
            int height = objectData != null && pParent == null ? objectData.height : 1;
            for (int i = 0; i < height; i++)
            {
                CPosition3 cell = position.Append(0, i, 0);
                if (!IsInWorld(cell) || (GetBlock(cell) != null && !CConfigTerrain.CanRemoveActualBlock(pSource)))
                {
                    return null;
                }
            }
            for (int i = 0; i < height; i++)
            {
                RemoveBlock(position.Append(0, i, 0));
            }

            CChunk chunk = GetOrCreateChunk(position);
            var block = new CBlock(pType, position, pDirection, pParent, chunk);
            if (pHealth > 0)
            {
                block.DamageHandler.ApplyDamage(block.DamageHandler.maxHealth - pHealth, new DamageSource());
            }
            chunk.blocks[position] = block;
            chunk.UpdateNext();
            for (int i = 1; i < height; i++)
            {
                CreateBlock(EBlockType.Placeholder, pX, pY + i, pZ, pDirection, pSource, block, 0);
            }
            return block;
        }

        /// <summary>
        /// Takes the block out of the world, the whole of a block of several cells.
        /// </summary>
        public void RemoveBlock(CPosition3 pPosition)
        {
            CBlock block = GetBlock(pPosition);
            if (block == null)
            {
                return;
            }
            if (block.parentBlock != null && GetBlock(block.parentBlock.globalPosition) == block.parentBlock)
            {
                RemoveBlock(block.parentBlock.globalPosition);
                return;
            }
            block.chunk.blocks.Remove(pPosition);
            block.chunk.UpdateNext();
            chestMap.Remove(pPosition);
            CPosition3 above = pPosition.Append(0, 1, 0);
            for (CBlock placeholder = GetBlock(above); placeholder != null && placeholder.parentBlock == block; placeholder = GetBlock(above))
            {
                placeholder.chunk.blocks.Remove(above);
                placeholder.chunk.UpdateNext();
                above = above.Append(0, 1, 0);
            }
        }

        /// <summary>
        /// The chest at the position, made empty the first time it is asked for.
        /// </summary>
        public CObjectChest GetChest(CPosition3 pPosition)
        {
            CObjectChest chest;
            if (!chestMap.TryGetValue(pPosition, out chest))
            {
                chest = new CObjectChest(pPosition.ToVector3());
                chestMap.Add(pPosition, chest);
            }
            return chest;
        }

        /// <summary>
        /// Opens a closed door or closes an open one.
        /// </summary>
        public void InverseDoorOpen(CPosition3 pPosition)
        {
            CBlock block = GetBlock(pPosition);
            if (block == null)
            {
                return;
            }
            block = block.parentBlock ?? block;
            block.isOpen = !block.isOpen;
            block.chunk.UpdateNext();
        }
    }
}
