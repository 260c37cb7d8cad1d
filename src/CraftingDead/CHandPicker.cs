using System.Collections;
using UnityEngine;
using SolvoTix;

namespace CraftingDead {
    public class CHandPicker : CMonoBehaviour {
        [SerializeField]
        [Tooltip("Pocet sekund medzi stavanim/poskodenim")]
        protected float handSpeed;

        [SerializeField]
        [Tooltip("Pocet vterin, kdy muze hrac instantne odebrat posledni postaveny blok")]
        protected float timeInstantBlockDestroy = 5.0f;

        [SerializeField]
        [Tooltip("Povinne. Kostka oznacujici, kam/co se bude stavet/borit")]
        protected COutlineCube outlineBox;

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Vars
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Private Fields

        [SerializeField]
        [Tooltip("Povinne. Reference na objekt v ruce")]
        private CInHandChunk handChunk;

        [SerializeField]
        [Tooltip("Povinne. Reference na ovladaci prvek Joystick")]
        private Joystick joystick;

        [Tooltip("Prave drzena zbran")]
        public CHandItemController handWeapon;

        [Tooltip("Panel zobrazujici pocet zivotu bloku/NPC ..")]
        [SerializeField]
        private CHealthSlider healthSlider;

        [SerializeField]
        [Tooltip("Povinne. Manazer ovladajici ikony leveho horniho panelu")]
        private CInfoPlayerManager infoPlayerManager;

        [SerializeField]
        [Tooltip("Particle system pro particle efekt boreni bloku")]
        private GameObject blockParticleSystem;

        [SerializeField]
        [Tooltip("Material pro particle efekt boreni bloku")]
        private Material blockParticleMaterial;

        [Tooltip("Povinne. UI prvky dostupne pri moznosti stavet")]
        [SerializeField]
        private GameObject[] guiBuild;

        [Tooltip("Pozice kamery")]
        [SerializeField]
        private Transform cameraTransform;

        [SerializeField]
        [Tooltip("Reference na ovladani efektu krve")]
        private CBloodParticleManager bloodParticleManager;

        private bool canDamage = true;
        private bool canBuild = true;
        private CWorld world;
        private CPlayerManager playerManager;
        private DamageSource damageSource;
        private CInGameManager inGameManager;
        private CInGameController inGameController;
        private CTooltipController tooltipController;
        private SolvoTix.Mobile.CTouchController fpsTouchController;
        private CBlockDataBase handBlock;
        private ParticleSystem blockParticleEmitter;
        private EDirection frontSide = EDirection.Front;
        private ERotation rotationX;
        private ERotation rotationZ;
        private CBlock lastBuiltBlock;
        private IEnumerator lastBuiltBlockTimer;
        private EBlockType takenArrow;

        private static readonly Vector3 idleVector = new Vector3(0f, 0.02f, 0.1f);
        private static readonly Vector3 moveVector = new Vector3(0f, 0f, 0.3f);
        private static readonly Vector3 halfExtents = new Vector3(0.51f, 0.51f, 0.51f);

        #endregion Private Fields

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Props
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Properties

        protected WeaponInfo currentWeaponInfo {
            get {
                return handBlock != null && handBlock.category == EBlockCategory.Weapon ?
                    CConfigWeapons.GetWeaponInfo(handBlock.type) :
                    CConfigWeapons.C_HAND_WEAPON_INFO;
            }
        }

        protected float npcDistance { get { return handBlock == null ? CConfigPlayer.C_DEFAULT_HAND_RANGE : handBlock.range; } }

        private bool isDraggingJoystick { get { return joystick.IsJoystickHolded(); } }

        private bool isTap { get { return fpsTouchController.isTap; } }

        private bool isHold { get { return fpsTouchController.isHold; } }

        private bool isTouch { get { return fpsTouchController.isAnyTouch; } }

        public CPosition3 AimedBlockPos {
            get {
                var distance = Mathf.Max(npcDistance, CConfigPlayer.BUILD_RANGE);
                var ray = Camera.main.ScreenPointToRay(fpsTouchController.lastTouchPosition);
                Physics.Raycast(ray, out var hit, distance);
                return new CPosition3(Mathf.RoundToInt(hit.point.x - hit.normal.x * 0.005f),
                    Mathf.RoundToInt(hit.point.y - hit.normal.y * 0.005f),
                    Mathf.RoundToInt(hit.point.z - hit.normal.z * 0.005f));
            }
        }

        public CBlock aimedBlock { get { return world.GetBlock(AimedBlockPos, true); } }

        public EBlockType getHandedBlock { get { return handBlock != null ? handBlock.type : EBlockType.None; } }

        #endregion Properties

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Methods
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Public Methods

        /// <summary>
        /// Nastavi block drzeny v ruce
        /// </summary>
        /// <param name="pBlock">Block</param>
        public void SetHand(CBlockDataBase pBlock) {
            handBlock = pBlock;
            SetActiveGUIBuild(handBlock != null && handBlock.category == EBlockCategory.Block);

            if(handBlock != null && handBlock.category == EBlockCategory.Weapon) {
                handWeapon.ShowWeapon(handBlock.type);
            } else {
                handWeapon.HideWeapon();
            }

            EnableDamage();
            ResetBow();
        }

        private void SetActiveGUIBuild(bool pState) {
            for (int i = 0; i < guiBuild.Length; i++) {
                guiBuild[i].SetActive(pState);
            }
        }

        /// <summary>
        /// Nastavi smer
        /// </summary>
        /// <param name="pDirection">Smer v ktorom je blok</param>
        public void SetDirection(EDirection pDirection, ERotation pRotationX, ERotation pRotationZ) {
            frontSide = pDirection;
            rotationX = pRotationX;
            rotationZ = pRotationZ;
        }

        public void EnableDamage() => canDamage = true;

        public void EnableBuild() => canBuild = true;

        #endregion Public Methods

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Unity
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Protected methods

        private void Awake() {
            CAssert.AutoCheck(this);

            inGameController = CSingleton<CInGameController>.Instance;
            tooltipController = inGameController.tooltipController;
            world = inGameController.world;
            playerManager = inGameController.playerManager;
            inGameManager = inGameController.inGameManager;
            fpsTouchController = inGameController.firstPersonController.touchController;
            blockParticleEmitter = blockParticleSystem.GetComponent<ParticleSystem>();
            damageSource = new DamageSource(inGameController.playerTransform, playerManager);
        }

        private void Update() {
            if (inGameController.paused == true || inGameManager.IsInNotPausedMenu == true) {
                return;
            }

            var distance = Mathf.Max(npcDistance, CConfigPlayer.BUILD_RANGE);
            if (isTap) {
                if (TryToEatFood()) {
                    // We ate something, performed something, we do not need to do anything else
                    return;
                }
            } else {
                handWeapon.CheckBowAnimations();
            }

            var ray = Camera.main.ScreenPointToRay(fpsTouchController.lastTouchPosition);
            bool isEntity = Physics.Raycast(ray, out var hit, distance);

            if (isTap && isEntity) {
                if (TryInteract(ref hit)) {
                    // We interacted with something, no other action is applied
                    return;
                }
            }

            if (isEntity) {
                var haveBillboard = (handBlock != null && CConfigBlocks.IsBlockBillboard(handBlock.category));
                var haveWeapon = (handBlock == null || handBlock.category == EBlockCategory.Weapon || isHold);

                if (isTouch && !isDraggingJoystick) {
                    if (!haveBillboard && !handWeapon.IsBowInHand) {
                        ShowGreenBox(ref hit, haveWeapon);
                    }
                } else {
                    outlineBox.Hide();
                }
                ShowInfo(hit);

                if (haveWeapon && (isTap || isHold)) {
                    WeaponHandle(hit);
                } else if (isTap) {
                    BuildHandle(hit, haveBillboard);
                }
            } else {
                if(isTap || isHold) {
                    WeaponHandle(hit);
                }
                HideGreenBox();
                healthSlider.HideSlider();
            }
        }

        private bool TryInteract(ref RaycastHit hit) {
            Vector3 pos = new Vector3(Mathf.RoundToInt(hit.point.x - hit.normal.x * 0.05f),
                    Mathf.RoundToInt(hit.point.y - hit.normal.y * 0.05f),
                    Mathf.RoundToInt(hit.point.z - hit.normal.z * 0.05f));
            var block = world.GetBlock(new CPosition3((int)pos.x, (int)pos.y, (int)pos.z), true);
            if (block == null) {
                return false;
            }

            if(block.parentBlock != null) {
                block = block.parentBlock;
                pos = block.globalVector;
            }

            switch (block.type) {
                case EBlockType.Chest:
                    var lastInteractedChest = world.currentChest;
                    var targetedChest = world.GetChest(block.globalPosition);
                    if (lastInteractedChest != targetedChest) {
                        inGameController.chestMenu.chestChestMenuScript.UnloadAllItemPrefabs();
                    }
                    world.currentChest = targetedChest;
                    inGameController.chestMenu.ToogleMenu();
                    world.currentChest.LoadItemsToMenu();
                    return true;
                case EBlockType.Furnace:
                    inGameController.crossMenu.CraftClick();
                    inGameController.bottomBar.Item6Click();
                    return true;
                case EBlockType.CraftingTable:
                    inGameController.crossMenu.CraftClick();
                    inGameController.bottomBar.Item6Click();
                    return true;
                case EBlockType.DoorIron:
                case EBlockType.DoorWood:
                case EBlockType.DoorGold:
                case EBlockType.DoorDia:
                    playerManager.audioHandle.PlaySound(EOthersSound.Doors);
                    world.InverseDoorOpen((CPosition3)pos);
                    world.GetChunkByWorldPosition((CPosition3)pos).UpdateNext();
                    return true;
            }
            return false;
        }

        private bool TryToEatFood() {
            int value = CConfigBlocks.GetFoodData(getHandedBlock);
            if (value == 0) {
                return false;
            }

            PlayDamageEffect(playerManager.transform.localPosition + playerManager.transform.forward, handBlock.texture);
            infoPlayerManager.PulseHealth();
            OnHandUsed();
            playerManager.audioHandle.PlaySound(EPlayerSound.EatFood);

            if (playerManager.damageHandler.health != playerManager.damageHandler.maxHealth && value > 0) {
                playerManager.GainHealth(value);
            } else if (value < 0) {
                playerManager.GetDamage(value * -1);
            }
            inGameController.crossMenu.GetBlockManager().RemoveItem(getHandedBlock, 1);

            return true;
        }

        private void BuildHandle(RaycastHit pHit, bool pHaveBillboard) {
            if (!canBuild) {
                return;
            }

            OnHandUsed();

            if (pHaveBillboard) {
                return;
            }

            Vector3 canPutBlockHere = new Vector3(Mathf.RoundToInt(pHit.point.x + pHit.normal.x * 0.05f),
                    Mathf.RoundToInt(pHit.point.y + pHit.normal.y * 0.05f),
                    Mathf.RoundToInt(pHit.point.z + pHit.normal.z * 0.05f));

            CDebug.DrawBox(canPutBlockHere, halfExtents, Quaternion.identity, Color.red);
            if (Physics.OverlapBox(canPutBlockHere, halfExtents, Quaternion.identity, LayerMasks.Living, QueryTriggerInteraction.Ignore).Length != 0) {
                return;
            }

            SDirectionInfo direction;
            if (handBlock is CGameObjectBlockData) {
                direction = new SDirectionInfo(GetPlayerDirection(), frontSide, ERotation.R0, ERotation.R0);
            } else {
                direction = new SDirectionInfo(ComputeBlockDirection(frontSide), frontSide, rotationX, rotationZ);
            }

            lastBuiltBlock = world.CreateBlock(handBlock.type, (CPosition3)canPutBlockHere, direction);
            bool isBuilt = lastBuiltBlock != null;

            if (lastBuiltBlockTimer != null) {
                StopCoroutine(lastBuiltBlockTimer);
            }
            lastBuiltBlockTimer = this.Timer(() => lastBuiltBlock = null, timeInstantBlockDestroy);

            if (isBuilt) {
                OnBlockCreated(canPutBlockHere);
            }

            canBuild = false;
            canDamage = false;
        }

        private void OnBlockCreated(Vector3 blockPositionBuild) {
            if (handBlock.type == EBlockType.Chest) {
                world.chestMap.Add((CPosition3)blockPositionBuild, new CObjectChest(blockPositionBuild));
            }

            playerManager.RemoveItem(handBlock.type, 1);
            playerManager.audioHandle.PlaySound(EPlayerSound.BuildBlock);
            HideGreenBox();

            healthSlider.HideSlider();
        }

        private void WeaponHandle(RaycastHit pHit) {
            if (!canDamage) {
                return;
            }

            if (handWeapon.IsBowInHand) {
                if (TryShoot()) {
                    OnShoot();
                } else {
                    handWeapon.ResetAnimations();
                    handWeapon.SetAnimation(Animations.Idle);
                    return;
                }
            } else {
                OnHandUsed(pHit.transform != null && pHit.transform.gameObject.layer == Layer.NPC);

                if (!handWeapon.IsAnyWeaponInHand) {
                    Attack();
                    if (handBlock == null) {
                        this.Timer(() => { canDamage = true; }, handSpeed);
                    }
                }
            }

            canDamage = false;
        }

        public void Attack() {
            WeaponInfo weaponInfo = currentWeaponInfo;
            playerManager.audioHandle.PlaySound(weaponInfo.type);
            var distance = Mathf.Max(npcDistance, CConfigPlayer.BUILD_RANGE);
            var ray = Camera.main.ScreenPointToRay(fpsTouchController.lastTouchPosition);
            bool isEntity = Physics.Raycast(ray, out var hit, distance);
            if (isEntity == false) {
                return;
            }
            DamageInfo damageInfo = weaponInfo.CreateDamageInfo(damageSource);
            if (hit.transform.gameObject.layer == Layer.NPC &&
                (hit.distance <= npcDistance || handWeapon.IsBowInHand)) {
                CNpcBase npc = hit.transform.gameObject.GetComponent<CNpcBase>();
                healthSlider.ShowSlider(npc.damageHandler);
                HideGreenBox();

                if (npc.alive) {
                    npc.GetDamage(damageInfo);
                    if (npc.dead) {
                        playerManager.audioHandle.PlaySound(EPlayerSound.NpcKilled);
                        healthSlider.HideSlider();
                    }
                    healthSlider.UpdateSlider(npc.damageHandler);
                }

                bloodParticleManager.ShowBloodParticle(hit.point, transform.forward, true);
                canDamage = false;
            } else {
                CPosition3 position = new CPosition3(Mathf.RoundToInt(hit.point.x - hit.normal.x * 0.05f),
                    Mathf.RoundToInt(hit.point.y - hit.normal.y * 0.05f),
                    Mathf.RoundToInt(hit.point.z - hit.normal.z * 0.05f));
                CBlock block = world.GetBlock(position);

                if (block == null) {
                    canDamage = true;
                    return;
                }

                PlayDamageEffect(position.ToVector3(), block.texture);

                var blockType = block.type;
                CGameObjectBlockData gameObjectBlockData = block.blockData as CGameObjectBlockData;

                bool isDead = false;
                if (block.parentBlock != null || gameObjectBlockData != null) {
                    if (block.type == EBlockType.Placeholder) {
                        block = block.parentBlock;
                        gameObjectBlockData = block.blockData as CGameObjectBlockData;
                        blockType = block.type; // Do not edit, calls .blockData
                        if (gameObjectBlockData == null) {
                            CDebug.LogError("Block neni prirazen k zadnemu blok parentu (chyba v definici bloku?)");
                            return;
                        }
                    }

                    isDead = block.GetDamage(damageInfo, lastBuiltBlock == block);
                } else {
                    isDead = block.GetDamage(damageInfo, lastBuiltBlock == block);
                }

                if (isDead) {
                    if (lastBuiltBlockTimer != null) {
                        StopCoroutine(lastBuiltBlockTimer);
                        lastBuiltBlockTimer = null;
                        lastBuiltBlock = null;
                    }

                    playerManager.audioHandle.PlaySound(EPlayerSound.DestroyBlock);
                    HideGreenBox();

                    if (!CConfigBlocks.IsBlockSpikes(blockType)) {
                        playerManager.AddItem(blockType, 1);
                    }
                } else {
                    healthSlider.UpdateSlider(block.DamageHandler);
                }
            }
        }

        private void ShowInfo(RaycastHit pHit) {
            if (pHit.transform.gameObject.layer == Layer.NPC) {
                CNpcBase npcController = pHit.transform.gameObject.GetComponent<CNpcBase>();

                if (npcController.alive == true) {
                    healthSlider.ShowSlider(npcController.damageHandler);
                } else {
                    healthSlider.HideSlider();
                }

                HideGreenBox();
            } else if (!handWeapon.IsBowInHand) {
                var blockPosition = new CPosition3(Mathf.RoundToInt(pHit.point.x - pHit.normal.x * 0.05f),
                    Mathf.RoundToInt(pHit.point.y - pHit.normal.y * 0.05f),
                    Mathf.RoundToInt(pHit.point.z - pHit.normal.z * 0.05f));
                CBlock block = world.GetBlock(blockPosition);

                if (block == null) {
                    HideGreenBox();
                    healthSlider.HideSlider();
                    return;
                }

                healthSlider.ShowSlider(block.DamageHandler);
            } else {
                healthSlider.HideSlider();
                HideGreenBox();
            }
        }

        private void ShowGreenBox(ref RaycastHit pHit, bool pHaveWeapon) {
            if (pHit.transform.gameObject.layer == Layer.NPC) {
                return;
            }

            if (pHaveWeapon) {
                Vector3 hitVector = new Vector3 {
                    x = Mathf.RoundToInt(pHit.point.x - pHit.normal.x * 0.05f),
                    y = Mathf.RoundToInt(pHit.point.y - pHit.normal.y * 0.05f),
                    z = Mathf.RoundToInt(pHit.point.z - pHit.normal.z * 0.05f)
                };
                outlineBox.Show(hitVector);
            } else {
                Vector3 canPutBlockHere = new Vector3 {
                    x = Mathf.RoundToInt(pHit.point.x + pHit.normal.x * 0.05f),
                    y = Mathf.RoundToInt(pHit.point.y + pHit.normal.y * 0.05f),
                    z = Mathf.RoundToInt(pHit.point.z + pHit.normal.z * 0.05f)
                };
                outlineBox.Show(canPutBlockHere);
            }
        }

        private void HideGreenBox() {
            outlineBox.Hide();
        }

        private void OnHandUsed(bool pIsAimingNpc = false) {
            if (handBlock == null) {
                return;
            }

            if(handBlock.category == EBlockCategory.Weapon) {
                handWeapon.ResetAnimations();
                switch (handWeapon.GetHandedWeapon()) {
                    case EBlockType.GoldShovel:
                    case EBlockType.DiaShovel:
                    case EBlockType.IronShovel:
                    case EBlockType.StoneShovel:
                        handWeapon.SetAnimation(pIsAimingNpc ? Animations.Swing : Animations.Dig);
                        break;
                    
                    case EBlockType.GoldHammer:
                    case EBlockType.GoldAxe:
                    case EBlockType.GoldPickAxe:
                    case EBlockType.DiaHammer:
                    case EBlockType.DiaAxe:
                    case EBlockType.DiaPickAxe:
                    case EBlockType.IronAxe:
                    case EBlockType.IronPickAxe:
                    case EBlockType.IronHammer:
                    case EBlockType.StoneHammer:
                    case EBlockType.StonePickAxe:
                    case EBlockType.StoneAxe:
                        handWeapon.SetAnimation(Animations.Swing);
                        break;
                    
                    case EBlockType.GoldKnife:
                    case EBlockType.GoldSpear:
                    case EBlockType.DiaKnife:
                    case EBlockType.DiaSpear:
                    case EBlockType.IronKnife:
                    case EBlockType.IronSpear:
                    case EBlockType.StoneKnife:
                    case EBlockType.StoneSpear:
                        handWeapon.SetAnimation(Animations.Attack);
                        break;
                }
            } else {
                handChunk.AnimateUsingObject();
            }
        }

        private void OnShoot() {
            if (handBlock != null && handBlock.category == EBlockCategory.Weapon) {
                handWeapon.ResetAnimations();
                handWeapon.SetAnimation(Animations.StartShoot);
            }
        }

        public void OnHandMove(int pIndex) {
            if (handBlock != null) {
                if (handBlock.category == EBlockCategory.Weapon) {
                    if (!isTap && !isHold) { // To not to prevent hit animation
                        if (pIndex == 0) {
                            handWeapon.ResetAnimations();
                            handWeapon.SetAnimation(Animations.Idle);
                        } else {
                            handWeapon.ResetAnimations();
                            handWeapon.SetAnimation(Animations.Run);
                        }
                    }
                } else {
                    if (pIndex == 0) {
                        handChunk.AnimateMovingObject(idleVector, 0.7f);
                    } else {
                        handChunk.AnimateMovingObject(moveVector, 0.25f);
                    }
                }
            }
        }

        public bool TryShoot() {
            EBlockType requiredArrow = CConfigWeapons.GetArrowType(CConfigBlocks.GetWeaponMaterial(handWeapon.GetHandedWeapon()));
            if (playerManager.GetAmountItem(requiredArrow) > 0) {
                playerManager.RemoveItem(requiredArrow, 1);
                takenArrow = requiredArrow;
                return true;
            } else {
                if (tooltipController.QueueSize == 0) {
                    tooltipController.AddTooltip("Out of " + CSingleton<CTranslation>.Instance.GetText("CrossMenu.CraftItem." + requiredArrow), 2f);
                }
                return false;
            }
        }

        public void Shoot(Vector2 pOffsetUV) {
            if (!handWeapon.Shoot(pOffsetUV)) {
                inGameController.playerManager.AddItem(takenArrow, 1, false);
            }
        }

        /// <summary>
        /// Resets bow (timing, pulled axis)
        /// Called by OnFinish animation StopShoot
        /// </summary>
        public void ResetBow() {
            handWeapon.ResetBowWeapon();
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        // Teraz sa urci podla stavu kamery :)
        /////////////////////////////////////////////////////////////////////////////////////////
        public EDirection ComputeBlockDirection(EDirection pDirection) {
            float dir = cameraTransform.eulerAngles.y;

            if (dir > 45 && dir <= 135) {
                switch (pDirection) {
                    case EDirection.Front:
                        return EDirection.Right;
                    case EDirection.Right:
                        return EDirection.Back;
                    case EDirection.Back:
                        return EDirection.Left;
                    case EDirection.Left:
                        return EDirection.Front;
                }
            } else if (dir > 135 && dir <= 225) {
                switch (pDirection) {
                    case EDirection.Front:
                        return EDirection.Back;
                    case EDirection.Right:
                        return EDirection.Left;
                    case EDirection.Back:
                        return EDirection.Front;
                    case EDirection.Left:
                        return EDirection.Right;
                }
            } else if (dir > 225 && dir <= 315) {
                switch (pDirection) {
                    case EDirection.Front:
                        return EDirection.Left;
                    case EDirection.Left:
                        return EDirection.Back;
                    case EDirection.Back:
                        return EDirection.Right;
                    case EDirection.Right:
                        return EDirection.Front;
                }
            }
            return pDirection;
        }

        public EDirection GetPlayerDirection() {
            float dir = cameraTransform.eulerAngles.y;

            if (dir > 45 && dir <= 135) {
                return EDirection.Right;
            } else if (dir > 135 && dir <= 225) {
                return EDirection.Back;
            } else if (dir > 225 && dir <= 315) {
                return EDirection.Left;
            }
            return EDirection.Front;
        }

        #endregion Public Methods

        #region Private Methods

        private void PlayDamageEffect(Vector3 pPos, Texture pTex) {
            blockParticleSystem.transform.position = pPos;
            blockParticleMaterial.SetTexture("_MainTex", pTex);
            blockParticleEmitter.Stop();
            blockParticleEmitter.Clear();
            blockParticleEmitter.Play();
        }

        #endregion Private Methods
    }
}
