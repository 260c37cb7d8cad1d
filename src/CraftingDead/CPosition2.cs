namespace CraftingDead
{
    /// <summary>
    /// A cell on the X/Z plane.
    /// </summary>
    public struct CPosition2
    {
        public int x;
        public int z;

        public CPosition2(int pX, int pZ)
        {
            x = pX;
            z = pZ;
        }
    }
}
