/*
 * A resource named only by its block type.
 */
namespace CraftingDead
{
    public struct SResource
    {
        public EBlockType type;

        public SResource(EBlockType pType)
        {
            type = pType;
        }
    }
}
