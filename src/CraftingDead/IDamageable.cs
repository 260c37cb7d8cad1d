namespace CraftingDead
{
    public interface IDamageable
    {
        bool dead { get; }

        /// <summary>
        /// True when the damage destroyed or killed it.
        /// </summary>
        bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill);
    }
}
