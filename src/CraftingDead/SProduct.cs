namespace CraftingDead
{
    /// <summary>
    /// A fusion product and the value that goes with it.
    /// </summary>
    public struct SProduct
    {
        public SResource resource;
        public float value;

        public SProduct(SResource pResource, float pValue)
        {
            resource = pResource;
            value = pValue;
        }
    }
}
