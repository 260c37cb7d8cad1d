/*
 * Integer cell coordinates with value equality, so they can key dictionaries. A Vector3 converts
 * by rounding each axis to the nearest whole number, and ToVector3 returns the cell centre.
 */
namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// A block cell; block centres lie on whole numbers, so a point belongs to the cell it rounds
    /// to.
    /// </summary>
    public struct CPosition3 : System.IEquatable<CPosition3>
    {
        public int x;
        public int y;
        public int z;

        public CPosition3(int pX, int pY, int pZ)
        {
            x = pX;
            y = pY;
            z = pZ;
        }

        public CPosition3 Append(int pX, int pY, int pZ)
        {
            return new CPosition3(x + pX, y + pY, z + pZ);
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }

        public static explicit operator CPosition3(Vector3 pVector)
        {
            // RoundToInt rounds halves to even: 0.5 becomes 0 and 1.5 becomes 2.
            return new CPosition3(Mathf.RoundToInt(pVector.x), Mathf.RoundToInt(pVector.y), Mathf.RoundToInt(pVector.z));
        }

        public bool Equals(CPosition3 pOther)
        {
            return x == pOther.x && y == pOther.y && z == pOther.z;
        }

        public override bool Equals(object pOther)
        {
            return pOther is CPosition3 && Equals((CPosition3) pOther);
        }

        public override int GetHashCode()
        {
            // The hash depends only on x, y and z, so equal cells always hash alike.
            return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);
        }

        public override string ToString()
        {
            return "[" + x + "," + y + "," + z + "]";
        }
    }
}
