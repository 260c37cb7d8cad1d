namespace CraftingDead
{
    /// <summary>
    /// What a block type is: built into the world, held as a weapon, eaten, a billboard, or only carried.
    /// </summary>
    public enum EBlockCategory
    {
        None,
        Block,
        Weapon,
        Food,
        Billboard,
        Item,
    }
}
