namespace CraftingDead
{
    using UnityEngine;

    public static class CUtility
    {
        /// <summary>
        /// What a ray hit: an NPC, the player, or the block behind the hit face (the whole of a
        /// block of several cells).
        /// </summary>
        public static DamagedObjectInfo GetDamagedObjectInfo(RaycastHit pHit, CWorld pWorld)
        {
            var info = new DamagedObjectInfo();
            if (pHit.collider == null)
            {
                return info;
            }
            info.damageable = pHit.collider.GetComponent<IDamageable>();
            if (info.damageable == null)
            {
                CBlock block = pWorld.GetBlock((CPosition3) (pHit.point - pHit.normal * 0.05f));
                info.damageable = block != null && block.parentBlock != null ? block.parentBlock : block;
            }
            return info;
        }
    }
}
