namespace CraftingDead
{
    /// <summary>
    /// A cell on the X/Z plane.
    /// </summary>
    public struct CPosition2
    {
    }
}
