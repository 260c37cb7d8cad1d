/*
 * Four block sides in order Front, Right, Back, Left, valued 0 to 3.
 */
namespace CraftingDead
{
    public enum EDirection
    {
        Front,
        Right,
        Back,
        Left,
    }
}
