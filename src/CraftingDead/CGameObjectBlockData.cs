namespace CraftingDead
{
    /// <summary>
    /// A block made of a game object, which may fill several cells: the cells above the first hold
    /// Placeholder blocks whose parent is the first.
    /// </summary>
    public class CGameObjectBlockData : CBlockDataBase
    {
        public int height { get; private set; }

        public CGameObjectBlockData(EBlockType pType, int pHealth, int pHeight)
            : base(pType, EBlockCategory.Block, pHealth, CConfigPlayer.C_DEFAULT_HAND_RANGE, 0, EWeaponMaterial.None)
        {
            height = pHeight;
        }
    }
}
