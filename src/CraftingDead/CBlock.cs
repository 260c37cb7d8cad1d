namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// One block in the world. A block of several cells (a door) is its first cell; the others are
    /// Placeholder blocks with it as parentBlock.
    /// </summary>
    public class CBlock : IDamageable
    {
        public EBlockType type { get; set; }
        public CBlockDataBase blockData { get { return CConfigBlocks.GetBlockData(type); } }
        public Texture texture { get { return blockData.texture; } }
        public CBlock parentBlock { get; private set; }
        public CPosition3 globalPosition { get; private set; }
        public Vector3 globalVector { get { return globalPosition.ToVector3(); } }
        public CChunk chunk { get; private set; }
        public SDirectionInfo direction { get; private set; }
        public CDamageHandler DamageHandler { get; private set; }
        /// <summary>
        /// A door's state; its placeholders follow their parent.
        /// </summary>
        public bool isOpen { get; set; }
        public bool dead { get { return DamageHandler.dead; } }

        /// <summary>
        /// Whether the block stops things: water and billboards never do, an open door does not.
        /// </summary>
        public bool isSolid
        {
            get
            {
                CBlock main = parentBlock ?? this;
                return type != EBlockType.Water01 && !CConfigBlocks.IsBlockBillboard(blockData.category) && !main.isOpen;
            }
        }

        public CBlock(EBlockType pType, CPosition3 pPosition, SDirectionInfo pDirection, CBlock pParent, CChunk pChunk)
        {
            globalPosition = pPosition;
            direction = pDirection;
            parentBlock = pParent;
            chunk = pChunk;
            SetBlock(pType);
        }

        /// <summary>
        /// Turns the block into another type at full health.
        /// </summary>
        public void SetBlock(EBlockType pType)
        {
            type = pType;
            DamageHandler = new CDamageHandler(blockData.health);
        }

        /// <summary>
        /// Takes the damage (all of its health when pInstantKill) and removes the block from the
        /// world when nothing is left; true then.
        /// </summary>
        public bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill)
        {
            if (dead)
            {
                return true;
            }
            DamageHandler.ApplyDamage(pInstantKill ? DamageHandler.health : pDamageInfo.damage, pDamageInfo.source);
            if (dead)
            {
                chunk.world.RemoveBlock(globalPosition);
            }
            return dead;
        }
    }
}
