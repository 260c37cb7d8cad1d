/*
 * NPC kinds, Sheep (0) to ZombieSpider (11); an unset value reads as Sheep.
 */
namespace CraftingDead
{
    public enum ENpcType
    {
        Sheep,
        Horse,
        Cow,
        Chicken,
        Zombie,
        Bear,
        FingerDog,
        ZombieBasicPro,
        ZombieFatBoy,
        ZombieBee,
        Skeleton,
        ZombieSpider,
    }
}
