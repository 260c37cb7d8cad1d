namespace CraftingDead
{
    /// <summary>
    /// Who makes a block; only some sources may overwrite a block that is already there.
    /// </summary>
    public enum ESource
    {
        Player,
        TreeGenerator,
        PoiGenerator,
        DiskLoader,
    }
}
