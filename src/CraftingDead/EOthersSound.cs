/*
 * Sounds not tied to the player; Doors is the only one.
 */
namespace CraftingDead
{
    public enum EOthersSound
    {
        Doors,
    }
}
