/*
 * Equality comparer for ENpcCategory keys: equal when the values match, hashed by the enum's
 * integer, so Friendly hashes to 0 and Enemy to 1.
 */
namespace CraftingDead
{
    using System.Collections.Generic;

    public struct ENpcCategoryComparer : IEqualityComparer<ENpcCategory>
    {
        public bool Equals(ENpcCategory x, ENpcCategory y)
        {
            return x == y;
        }

        public int GetHashCode(ENpcCategory obj)
        {
            return (int) obj;
        }
    }
}
