/*
 * Rotation in four steps, R0 to R270, valued 0 to 3; unset reads as R0.
 */
namespace CraftingDead
{
    public enum ERotation
    {
        R0,
        R90,
        R180,
        R270,
    }
}
