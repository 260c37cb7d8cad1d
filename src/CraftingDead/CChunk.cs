namespace CraftingDead
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The blocks of one cube of CConfigGame.World.C_CHUNK_SIZE cells, with a box collider for each
    /// (a trigger for what does not stop things, none for water).
    /// </summary>
    public class CChunk : MonoBehaviour
    {
        private readonly List<BoxCollider> colliders = new List<BoxCollider>();
        private bool needsUpdate;

        public CWorld world { get; set; }
        public readonly Dictionary<CPosition3, CBlock> blocks = new Dictionary<CPosition3, CBlock>();

        /// <summary>
        /// Rebuilds the colliders on the next frame.
        /// </summary>
        public void UpdateNext()
        {
            needsUpdate = true;
        }

        private void Update()
        {
            if (needsUpdate)
            {
                needsUpdate = false;
                Rebuild();
            }
        }

        private void Rebuild()
        {
            foreach (BoxCollider c in colliders)
            {
                Destroy(c);
            }
            colliders.Clear();
            foreach (CBlock block in blocks.Values)
            {
                if (block.type == EBlockType.Water01)
                {
                    continue;
                }
                BoxCollider box = gameObject.AddComponent<BoxCollider>();
                box.center = block.globalVector - transform.position;
                box.isTrigger = !block.isSolid;
                colliders.Add(box);
            }
        }
    }
}
