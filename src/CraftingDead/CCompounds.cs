using System.Collections.Generic;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Comparer enumu ECraftingCombo, jednoducsi cesta jak neprevadet enum na integer
    /// </summary>
    public struct ECraftingComboComparer : IEqualityComparer<ECraftingCombo>
    {
        public bool Equals(ECraftingCombo x, ECraftingCombo y)
        {
            return (x == y);
        }

        public int GetHashCode(ECraftingCombo obj)
        {
            // The hash is the enum's numeric value, so equal values always give equal hashes.
            return (int) obj;
        }
    }

    /// <summary>
    /// Comparer enumu EDirection, jednoducsi cesta jak neprevadet enum na integer
    /// </summary>
    public struct EDirectionComparer : IEqualityComparer<EDirection>
    {
        public bool Equals(EDirection x, EDirection y)
        {
            return (x == y);
        }

        public int GetHashCode(EDirection obj)
        {
            // The cast to byte makes values 256 apart share a hash. Equality is still decided by
            // Equals.
            return (byte) obj;
        }
    }

    /// <summary>
    /// Comparer enumu EBlockType, jednoducsi cesta jak nepreovzdet enum na integer
    /// </summary>
    public struct EBlockComparer : IEqualityComparer<EBlockType>
    {
        public bool Equals(EBlockType x, EBlockType y)
        {
            return (x == y);
        }

        public int GetHashCode(EBlockType obj)
        {
            return (byte) obj;
        }
    }

    /// <summary>
    /// Comparer SFileInfo
    /// </summary>
    public struct SFileInfoComparer : IComparer<CStorage.SFileInfo>
    {
        public int Compare(CStorage.SFileInfo x, CStorage.SFileInfo y)
        {
            // Saves sort before levels. Within the same kind, the newer lastModified comes first,
            // because y is compared to x.
            if (x.isSave && y.isSave || !x.isSave && !y.isSave) // oba jsou save nebo level
            {
                return y.lastModified.CompareTo(x.lastModified);
            }
            if (x.isSave)
            {
                // x is a save and y is a level, so x goes first.
                return -1;
            }
            return 1;
        }
    }
}
