/*
 * Equality comparer for ENpcType keys that hashes each type to its integer value, e.g. Zombie to 4
 * and ZombieSpider to 11.
 */
namespace CraftingDead
{
    using System.Collections.Generic;

    public struct ENpcTypeComparer : IEqualityComparer<ENpcType>
    {
        public bool Equals(ENpcType x, ENpcType y)
        {
            return x == y;
        }

        public int GetHashCode(ENpcType obj)
        {
            return (int) obj;
        }
    }
}
