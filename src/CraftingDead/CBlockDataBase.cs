namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// What every block of one type shares; the rows are in CConfigBlocks.
    /// </summary>
    public class CBlockDataBase
    {
        private Texture2D blockTexture;

        public EBlockType type { get; private set; }
        public EBlockCategory category { get; private set; }
        public int health { get; private set; }
        public float range { get; private set; }
        public int food { get; private set; }
        public EWeaponMaterial material { get; private set; }

        /// <summary>
        /// The art is not shipped, so each type has a blank placeholder texture.
        /// </summary>
        public Texture texture
        {
            get
            {
                if (blockTexture == null)
                {
                    blockTexture = new Texture2D(16, 16);
                    blockTexture.name = type.ToString();
                }
                return blockTexture;
            }
        }

        public CBlockDataBase(EBlockType pType, EBlockCategory pCategory, int pHealth, float pRange, int pFood, EWeaponMaterial pMaterial)
        {
            type = pType;
            category = pCategory;
            health = pHealth;
            range = pRange;
            food = pFood;
            material = pMaterial;
        }
    }
}
