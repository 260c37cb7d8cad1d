/*
 * Swaps the view between an underwater look and the normal look, based on the block at the
 * player's head. Awake caches the world and the player transform. Update checks each frame for
 * Water01 and changes the filter image and camera field of view only when the state flips. Reset
 * clears the tint so the next Update can apply it again.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CFilterController : CMonoBehaviour
    {
        [Tooltip("Povinne. Reference na image, ktery bude slouzit jako filtr"), SerializeField]
        private Image filter;

        [Tooltip("Povinne. Kamera hrace"), SerializeField]
        private Camera cam;

        [Tooltip("Povinne. Pro detekci bloku, kde se hrac prave nachazi"), SerializeField]
        private CPlayerManager playerManager;

        private bool active = true;
        private bool isFilterActive = false;

        private CWorld world;
        private Transform playerPos;

        private Color waterFilter = new Color(0f, 0f, 1f, 0.2f);
        private Color normalFilter = new Color(1f, 1f, 1f, 0f);

        private void Awake()
        {
            CAssert.AutoCheck(this);
            world = CSingleton<CInGameController>.Instance.world;
            playerPos = playerManager.transform;
        }

        /// <summary>
        /// Resetuje hodnoty u tohoto scriptu.
        /// </summary>
        public void Reset()
        {
            filter.sprite = null;
            Color c = filter.color;
            c.a = 0f;
            filter.color = c;
            active = true;
            isFilterActive = false;
        }

        private void Update()
        {
            if (!active)
            {
                return;
            }

            // The player's local position is turned into a block position and raised by one, so
            // the check looks at the block at head height, not the block at the feet.
            CBlock block = world.GetBlock(((CPosition3) playerPos.localPosition).Append(0, 1, 0), true);

            // Both branches test isFilterActive, so the colour and field of view are written only
            // on the frame the player enters or leaves water; a null block counts as not water.
            if (!isFilterActive && block != null && block.type == EBlockType.Water01)
            {
                filter.color = waterFilter;
                cam.fieldOfView = 90;
                isFilterActive = true;
            }
            else if (isFilterActive && (block == null || block.type != EBlockType.Water01))
            {
                filter.color = normalFilter;
                cam.fieldOfView = 85;
                isFilterActive = false;
            }
        }
    }
}
