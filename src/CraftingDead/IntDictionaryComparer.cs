/*
 * Equality comparer for int keys that uses each integer as its own hash, so 42 hashes to 42.
 */
namespace CraftingDead
{
    using System.Collections.Generic;

    public struct IntDictionaryComparer : IEqualityComparer<int>
    {
        public bool Equals(int x, int y)
        {
            return x == y;
        }

        public int GetHashCode(int obj)
        {
            return obj;
        }
    }
}
