/*
 * Equality comparer for EBlockType that compares values directly and hashes by the integer value.
 */
namespace CraftingDead
{
    using System.Collections.Generic;
    using SolvoTix;

    public struct EBlockTypeComparer : IEqualityComparer<EBlockType>
	{
		public bool Equals(EBlockType x, EBlockType y)
		{
			return x == y;
		}

		public int GetHashCode(EBlockType obj)
		{
			return (int)obj;
		}
	}
}
