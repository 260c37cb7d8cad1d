namespace CraftingDead
{
    using UnityEngine;

    /// <summary>
    /// Health of a block, an NPC or the player, and who hurt it last.
    /// </summary>
    public class CDamageHandler
    {
        public int health { get; private set; }
        public int maxHealth { get; private set; }
        public DamageSource lastDamageSource { get; private set; }
        public bool dead { get { return health <= 0; } }

        public CDamageHandler(int pMaxHealth)
        {
            maxHealth = pMaxHealth;
            health = pMaxHealth;
        }

        /// <summary>
        /// True when this damage took the last health.
        /// </summary>
        public bool ApplyDamage(int pDamage, DamageSource pSource)
        {
            if (dead)
            {
                return false;
            }
            lastDamageSource = pSource;
            health = Mathf.Clamp(health - pDamage, 0, maxHealth);
            return dead;
        }

        public void GainHealth(int pHealth)
        {
            health = Mathf.Clamp(health + pHealth, 0, maxHealth);
        }

        public void Reset()
        {
            health = maxHealth;
            lastDamageSource = new DamageSource();
        }
    }
}
