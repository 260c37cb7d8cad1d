/*
 * Owns the game scene's shared services. It builds the world, NPC manager, day controller and
 * chunk recycler, and wires the menu manager so that showing a menu calls SetPaused. Its
 * serialized parts are exposed through read-only properties for scripts that reach it as a
 * CSingleton. Each frame it adds to the play time and advances the day cycle unless paused.
 * SpawnNpc and GenerateTree are debug entry points.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;
    using UnityStandardAssets.Characters.FirstPerson;

    /// <summary>
    /// The game scene's controller: hands out its parts, keeps the play time, runs the day and
    /// pauses the game while a modal menu is open.
    /// </summary>
    public class CInGameController : CSingleton<CInGameController>
    {
        [Tooltip("Povinne. Hrac")]
        [SerializeField]
        private CPlayerManager player;

        [Tooltip("Povinne. Menu ve hre")]
        [SerializeField]
        private CInGameManager menus;

        [Tooltip("Povinne. Napovedy")]
        [SerializeField]
        private CTooltipController tooltips;

        [Tooltip("Povinne. Ovladani hrace")]
        [SerializeField]
        private FirstPersonController fpsController;

        [Tooltip("Povinne. Zbran v ruce")]
        [SerializeField]
        private CHandItemController handItem;

        [Tooltip("Povinne. Obrazovka pred reklamou")]
        [SerializeField]
        private CUICommercialBreak commercialBreak;

        [Tooltip("Povinne. Menu truhly")]
        [SerializeField]
        private CChestMenu chest;

        [Tooltip("Povinne. Menu vyroby")]
        [SerializeField]
        private CCrossMenu cross;

        [Tooltip("Povinne. Spodni lista")]
        [SerializeField]
        private CBottomBar bar;

        [Tooltip("Povinne. Menu, ktera se registruji do manazera menu")]
        [SerializeField]
        private CAddMenuComponent[] menuComponents;

        [Tooltip("Povinne. Prefaby NPC, jeden pro kazdy druh")]
        [SerializeField]
        private CNpcBase[] npcPrefabs;

        [Tooltip("Povinne. Reklamy")]
        [SerializeField]
        private CAdController adController;

        [Tooltip("Casovac menu hodnoceni")]
        [SerializeField]
        private CRateController rateController;

        /// <summary>
        /// Set only by SetPaused, which the menu manager calls.
        /// </summary>
        public bool paused { get; private set; }
        public float gameTime { get; private set; }
        public CWorld world { get; private set; }
        public CDayController dayController { get; private set; }
        public CChunkRecycler chunkRecycler { get; private set; }
        public CNpcManager npcManager { get; private set; }

        /// <summary>
        /// These properties return the inspector references; playerTransform reads player.transform
        /// on each call.
        /// </summary>
        public CPlayerManager playerManager { get { return player; } }
        public Transform playerTransform { get { return player.transform; } }
        public CInGameManager inGameManager { get { return menus; } }
        public CTooltipController tooltipController { get { return tooltips; } }
        public FirstPersonController firstPersonController { get { return fpsController; } }
        public CHandItemController handItemController { get { return handItem; } }
        public CUICommercialBreak commercialBreakScreen { get { return commercialBreak; } }
        public CChestMenu chestMenu { get { return chest; } }
        public CCrossMenu crossMenu { get { return cross; } }
        public CBottomBar bottomBar { get { return bar; } }

        protected override void Init()
        {
            world = new CWorld();
            // The NPC manager is built before the day controller, whose night and day starts walk
            // its NPCs.
            npcManager = new CNpcManager(this, transform);
            dayController = new CDayController(this);
            chunkRecycler = new CChunkRecycler();
            // The menu manager gets SetPaused as its show-menu action, so opening a menu can pause
            // the game.
            menus.SetShowMenuAction(SetPaused);
            foreach (CAddMenuComponent menu in menuComponents)
            {
                menus.AddMenu(menu);
            }
            foreach (CNpcBase prefab in npcPrefabs)
            {
                // Each prefab is registered under its own npcType.
                npcManager.SetPrefab(prefab.npcType, prefab);
            }
        }

        private void Start()
        {
            adController.StartDisplayingAds();
            CMainGameController.StartRateTimer(rateController);
        }

        /// <summary>
        /// The debug spawn: an NPC of the type at the position, put into CConfigDebug.npcState
        /// when one is set there.
        /// </summary>
        public CNpcBase SpawnNpc(ENpcType pType, Vector3 pPosition)
        {
            CNpcBase npc = npcManager.CreateNPC(pType, pPosition);
            EMovingState state = CScriptableSingleton<CConfigDebug>.Instance.npcState;
            // The debug state is applied only when an NPC came back and CConfigDebug names a state
            // other than None.
            if (npc != null && state != EMovingState.None)
            {
                npc.SetMovingState(state);
            }
            return npc;
        }

        /// <summary>
        /// The debug tree: a random tree whose trunk starts at the cell.
        /// </summary>
        public void GenerateTree(int pX, int pY, int pZ)
        {
            // A new generator is built over the current world on each call.
            new CTreeGenerator(world).GenerateRandomTree(pX, pY, pZ);
        }

        private void SetPaused(bool pPaused)
        {
            paused = pPaused;
            // A time scale of 0 stops deltaTime-driven motion and physics for the whole scene; 1
            // restores normal speed.
            Time.timeScale = pPaused ? 0f : 1f;
        }

        private void Update()
        {
            // While paused, neither the play time nor the day cycle advances. With time scale 0,
            // deltaTime is already 0, but the early return skips both calls entirely.
            if (paused)
            {
                return;
            }
            gameTime += Time.deltaTime;
            dayController.Update(Time.deltaTime);
        }
    }
}
