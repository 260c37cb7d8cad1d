/*
 * Awake creates the damage handler with the configured start health and wraps the audio source. It
 * then copies the start items into the player's own inventory. The items come from the game mode
 * set in the debug config, or from the default mode when that is None. Damage goes through the
 * handler unless the player is already dead or immortality is on. In the inventory a missing key
 * means a count of zero. When an item is used up, its key is dropped and the bottom bar is told.
 */
namespace CraftingDead
{
    using System.Collections.Generic;
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// The player: health, the inventory (starting from CConfigPlayer for the game mode) and the
    /// sounds. Its transform stands at the centre of the cell of its feet.
    /// </summary>
    public class CPlayerManager : CMonoBehaviour, IDamageable
    {
        [Tooltip("Povinne. Zdroj zvuku hrace")]
        [SerializeField]
        private AudioSource audioSource;

        /// <summary>
        /// AddItem stores the new total for the type; RemoveItem deletes the key once the count
        /// would reach zero or less.
        /// </summary>
        private readonly Dictionary<EBlockType, int> inventory = new Dictionary<EBlockType, int>(new EBlockTypeComparer());

        public CAudioHandle audioHandle { get; private set; }
        public CDamageHandler damageHandler { get; private set; }
        public bool dead { get { return damageHandler.dead; } }
        public bool alive { get { return !dead; } }
        /// <summary>
        /// The centre of the block the player stands on, the point creatures' positions are taken at.
        /// </summary>
        public Vector3 bottomPosition { get { return transform.position - new Vector3(0f, 1f, 0f); } }

        private static CCraftingDead.EGameMode gameMode
        {
            get
            {
                CCraftingDead.EGameMode mode = CScriptableSingleton<CConfigDebug>.Instance.gameMode;
                // None means the debug config sets no mode, so the mode comes from the game
                // config.
                return mode != CCraftingDead.EGameMode.None ? mode : CConfigGame.World.C_DEFAULT_GAME_MODE;
            }
        }

        private void Awake()
        {
            CAssert.AutoCheck(this);
            damageHandler = new CDamageHandler(CConfigPlayer.C_START_HEALTH);
            audioHandle = new CAudioHandle(audioSource);
            // Only the counts are copied, so play never changes the config's start dictionaries.
            foreach (KeyValuePair<EBlockType, SInventoryItem> item in StartItems(gameMode))
            {
                inventory[item.Key] = item.Value.count;
            }
        }

        private static Dictionary<EBlockType, SInventoryItem> StartItems(CCraftingDead.EGameMode pMode)
        {
            switch (pMode)
            {
                case CCraftingDead.EGameMode.CreativeMode:
                    return CConfigPlayer.CreativeMode.inventoryItems;
                case CCraftingDead.EGameMode.EditorPoi:
                    return CConfigPlayer.EditorPoi.inventoryItems;
                case CCraftingDead.EGameMode.EditorMap:
                    return CConfigPlayer.EditorMap.inventoryItems;
            }
            // Any mode not listed above gets the survival start items.
            return CConfigPlayer.SurvivalMode.inventoryItems;
        }

        public bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill)
        {
            // Health stays unchanged here. The method returns true for a player who is already
            // dead, and false for a living player while immortality is on.
            if (dead || CScriptableSingleton<CConfigDebug>.Instance.immortality)
            {
                return dead;
            }
            // An instant kill deals exactly the remaining health: at 7 health it deals 7 damage,
            // whatever the weapon's damage is.
            damageHandler.ApplyDamage(pInstantKill ? damageHandler.health : pDamageInfo.damage, pDamageInfo.source);
            CDebug.Log("Player health: " + damageHandler.health);
            return dead;
        }

        public void GetDamage(int pDamage)
        {
            // Wraps a plain amount as hand damage with a null source. It is never an instant kill,
            // and the dead result is dropped.
            GetDamage(new DamageInfo(pDamage, EWeaponType.Hand, 0f, null), false);
        }

        public void GainHealth(int pHealth)
        {
            damageHandler.GainHealth(pHealth);
            CDebug.Log("Player health: " + damageHandler.health);
        }

        /// <summary>
        /// Puts items into the inventory, saying so in the log when pNotify.
        /// </summary>
        public void AddItem(EBlockType pType, int pCount, bool pNotify = true)
        {
            // An unseen type counts as 0, so adding 3 of it stores 3.
            inventory[pType] = GetAmountItem(pType) + pCount;
            if (pNotify)
            {
                CDebug.Log("Inventory: +" + pCount + " " + pType);
            }
        }

        public void RemoveItem(EBlockType pType, int pCount)
        {
            int left = GetAmountItem(pType) - pCount;
            // Example: with 5 held and 5 removed, left is 0, so the key is dropped and the bottom
            // bar is notified. Removing more than is held ends the same way, with no negative
            // count.
            if (left > 0)
            {
                inventory[pType] = left;
            }
            else
            {
                inventory.Remove(pType);
                CSingleton<CInGameController>.Instance.bottomBar.OnItemUsedUp(pType);
            }
        }

        public int GetAmountItem(EBlockType pType)
        {
            int count;
            // For a missing type, TryGetValue leaves count at 0.
            inventory.TryGetValue(pType, out count);
            return count;
        }
    }
}
