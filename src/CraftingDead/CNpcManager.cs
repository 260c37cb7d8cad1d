namespace CraftingDead
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Makes NPCs from their prefabs and keeps the living ones.
    /// </summary>
    public class CNpcManager
    {
        private readonly Dictionary<ENpcType, CNpcBase> prefabs = new Dictionary<ENpcType, CNpcBase>(new ENpcTypeComparer());
        private readonly List<CNpcBase> npcs = new List<CNpcBase>();
        private readonly Transform root;
        private readonly CInGameController gameController;
        private int created;

        public CNpcManager(CInGameController pGameController, Transform pRoot)
        {
            gameController = pGameController;
            root = pRoot;
        }

        public void SetPrefab(ENpcType pType, CNpcBase pPrefab)
        {
            prefabs[pType] = pPrefab;
        }

        public CNpcBase CreateNPC(ENpcType pType, Vector3 pPosition)
        {
            CNpcBase prefab;
            if (!prefabs.TryGetValue(pType, out prefab))
            {
                return null;
            }
            CNpcBase npc = Object.Instantiate(prefab);
            npc.name = pType + "_" + ++created;
            npc.transform.SetParent(root, false);
            npc.transform.position = pPosition;
            npcs.Add(npc);
            return npc;
        }

        /// <summary>
        /// Makes an NPC of the category at the position: a type whose level (first day) has come,
        /// drawn by the weights of CConfigNPC.npcGeneratorData. Unless pForce, none is made next to
        /// the player or past C_LIMIT_NPC_COUNT. Null when none is made.
        /// </summary>
        public CNpcBase GenerateRandomNPC(ENpcCategory pCategory, Vector3 pPosition, bool pForce)
        {
            if (!pForce && (npcs.Count >= CConfigNPC.C_LIMIT_NPC_COUNT ||
                (gameController.playerTransform.position - pPosition).magnitude < CConfigNPC.C_MIN_SPAWNING_DISTANCE_FROM_PLAYER))
            {
                return null;
            }
            var candidates = new List<ENpcType>();
            float total = 0f;
            foreach (ENpcType type in CConfigNPC.npcCategoriesData[pCategory])
            {
                SNpcGeneratorData data = CConfigNPC.npcGeneratorData[type];
                if (data.level <= gameController.dayController.dayCount && prefabs.ContainsKey(type))
                {
                    candidates.Add(type);
                    total += data.probability;
                }
            }
            float draw = UnityEngine.Random.value * total;
            foreach (ENpcType type in candidates)
            {
                draw -= CConfigNPC.npcGeneratorData[type].probability;
                if (draw <= 0f || type == candidates[candidates.Count - 1])
                {
                    return CreateNPC(type, pPosition);
                }
            }
            return null;
        }

        /// <summary>
        /// The NPCs of the type (only the living ones when pAliveOnly).
        /// </summary>
        public List<T> GetNpcsByType<T>(bool pAliveOnly) where T : CNpcBase
        {
            var result = new List<T>();
            foreach (CNpcBase npc in npcs)
            {
                T typed = npc as T;
                if (typed != null && (!pAliveOnly || typed.alive))
                {
                    result.Add(typed);
                }
            }
            return result;
        }

        public void Remove(CNpcBase pNpc)
        {
            npcs.Remove(pNpc);
        }
    }
}
