namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// A living creature: moves along its looking direction while walking, running or following,
    /// steps up one block where the subclass says so, falls to the ground, and dies to damage.
    /// Its transform stands at the centre of the block under it (so the cell its position
    /// rounds to is that block), its feet half a block higher. Rays in front of it are cast at
    /// each height, one block apart, starting at its feet.
    /// </summary>
    public abstract class CNpcBase : CMonoBehaviour, IDamageable
    {
        [Tooltip("Rychlost chuze")]
        [SerializeField]
        protected float walkSpeed = 1.5f;

        [Tooltip("Rychlost behu")]
        [SerializeField]
        protected float runSpeed = 3f;

        [Tooltip("Pocet zivotu")]
        [SerializeField]
        protected int maxHealth = 20;

        [Tooltip("Druh NPC")]
        [SerializeField]
        private ENpcType type;

        [Tooltip("Za kolik sekund po smrti zmizi")]
        [SerializeField]
        protected float removeAfterDeath = 2f;

        private const int MAX_HEIGHT_RAYS = 4;
        /// <summary>
        /// What the rays in front see: blocks and other creatures; the player has its own ray.
        /// </summary>
        private const int OBSTACLES = LayerMasks.All & ~LayerMasks.Player;

        protected CInGameController gameController;
        protected Animator anim;
        protected Vector3 size;
        protected Vector3 velocity;
        protected Vector3 centerPosition;
        protected Vector3 frontBottomPosition;
        protected Vector3 raycastPivot;
        protected bool jumping;
        protected int frontObjectCounter;
        protected bool lastDamageWasFromPlayer;

        private readonly RaycastHit[] heightHits = new RaycastHit[MAX_HEIGHT_RAYS];
        private readonly bool[] heightHit = new bool[MAX_HEIGHT_RAYS];

        public ENpcType npcType { get { return type; } }
        public CDamageHandler damageHandler { get; private set; }
        public EMovingState movingState { get; private set; }
        public bool dead { get { return damageHandler.dead; } }
        public bool alive { get { return !dead; } }

        public virtual float speed
        {
            get
            {
                switch (movingState)
                {
                    case EMovingState.Walking:
                        return walkSpeed;
                    case EMovingState.Running:
                    case EMovingState.Following:
                        return runSpeed;
                }
                return 0f;
            }
        }

        public virtual float animSpeed { get { return 1f; } }

        protected void Awake()
        {
            gameController = CSingleton<CInGameController>.Instance;
            anim = GetComponent<Animator>();
            BoxCollider box = GetComponent<BoxCollider>();
            size = box != null ? box.size : Vector3.one;
            raycastPivot = new Vector3(0f, 0f, size.z / 2);
            damageHandler = new CDamageHandler(maxHealth);
        }

        protected void OnEnable()
        {
            damageHandler.Reset();
            lastDamageWasFromPlayer = false;
            frontObjectCounter = 0;
            SetIdle();
        }

        private void Update()
        {
            if (dead || gameController.paused)
            {
                return;
            }
            UpdatePositions();
            UpdateBehavior();
            if (IsMovingState(movingState))
            {
                ProcessMovingForward();
                Move(Time.deltaTime);
            }
            Fall();
        }

        private static bool IsMovingState(EMovingState pState)
        {
            return pState == EMovingState.Walking || pState == EMovingState.Running || pState == EMovingState.Following;
        }

        private Vector3 feetPosition { get { return transform.position + new Vector3(0f, 0.5f, 0f); } }

        private void UpdatePositions()
        {
            Vector3 feet = feetPosition;
            centerPosition = feet + new Vector3(0f, size.y / 2, 0f);
            frontBottomPosition = transform.position + transform.forward * (size.z / 2);
        }

        /// <summary>
        /// Steps up one block when jumping; otherwise stops at a solid block at its feet.
        /// </summary>
        private void Move(float pDelta)
        {
            Vector3 position = transform.position;
            if (jumping)
            {
                position.y += 1f;
            }
            Vector3 next = position + transform.forward * (velocity.magnitude * pDelta);
            if (IsSolid(next + transform.forward * (size.z / 2) + new Vector3(0f, 1f, 0f)))
            {
                return;
            }
            transform.position = next;
        }

        private void Fall()
        {
            Vector3 position = transform.position;
            if (position.y > CConfigGame.World.MIN_SIZE_BLOCKS.y && !IsSolid(position))
            {
                position.y -= 1f;
                transform.position = position;
            }
        }

        private bool IsSolid(Vector3 pPoint)
        {
            CBlock block = gameController.world.GetBlock((CPosition3) pPoint);
            return block != null && block.isSolid;
        }

        protected abstract void UpdateBehavior();

        protected abstract void ProcessMovingForward();

        protected abstract void MakeRandomDecision(bool pForced = false);

        protected abstract void ResetAnimations();

        public virtual bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill = false)
        {
            if (dead)
            {
                return true;
            }
            lastDamageWasFromPlayer = pDamageInfo.source.damageable is CPlayerManager;
            damageHandler.ApplyDamage(pInstantKill ? damageHandler.health : pDamageInfo.damage, pDamageInfo.source);
            if (dead)
            {
                SetMovingState(EMovingState.Dead);
                this.Timer(Remove, removeAfterDeath);
            }
            return dead;
        }

        public virtual void OnDayStart()
        {
        }

        public virtual void OnNightStart()
        {
        }

        /// <summary>
        /// Turns toward the point, level.
        /// </summary>
        public void SetLookingDirection(Vector3 pTarget)
        {
            Vector3 direction = pTarget - transform.position;
            direction.y = 0f;
            if (direction.magnitude > 0.001f)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
        }

        public void SetMovingState(EMovingState pState)
        {
            movingState = pState;
            anim.enabled = pState != EMovingState.Dead;
            ResetAnimations();
            int trigger = StateTrigger(pState);
            if (trigger != 0)
            {
                anim.SetTrigger(trigger);
            }
            RecomputeVelocity();
        }

        private static int StateTrigger(EMovingState pState)
        {
            switch (pState)
            {
                case EMovingState.Standing:
                    return Animations.Idle;
                case EMovingState.Walking:
                    return Animations.Walk;
                case EMovingState.Running:
                case EMovingState.Following:
                    return Animations.Run;
                case EMovingState.Eating:
                    return Animations.Eat;
                case EMovingState.Attacking:
                    return Animations.Attack;
            }
            return 0;
        }

        public void Remove()
        {
            gameController.npcManager.Remove(this);
            Destroy(gameObject);
        }

        protected void SetIdle()
        {
            SetMovingState(EMovingState.Standing);
        }

        /// <summary>
        /// Turns to a random side: up to 45 degrees either way when pSmallTurn, else anywhere.
        /// </summary>
        protected void SetRandomLookingDirection(bool pSmallTurn)
        {
            SetRotation(pSmallTurn ? UnityEngine.Random.Range(-45f, 45f) : UnityEngine.Random.Range(0f, 360f));
        }

        /// <summary>
        /// Turns by the angle around the vertical axis.
        /// </summary>
        protected void SetRotation(float pAngle)
        {
            transform.rotation = transform.rotation * Quaternion.Euler(0f, pAngle, 0f);
        }

        protected void RecomputeVelocity()
        {
            velocity = transform.forward * speed;
        }

        private bool CastHeightRay(int pIndex, float pDistance, out RaycastHit pHit)
        {
            Vector3 origin = feetPosition + new Vector3(0f, pIndex + 0.5f, 0f);
            return Physics.Raycast(origin, transform.forward, out pHit, size.z / 2 + pDistance, OBSTACLES, QueryTriggerInteraction.Ignore);
        }

        /// <summary>
        /// Casts one ray forward at each height of the body, one block long.
        /// </summary>
        protected void CastHeightRays()
        {
            for (int i = 0; i < MAX_HEIGHT_RAYS; i++)
            {
                heightHit[i] = i < Mathf.Max(size.y, 1f) && CastHeightRay(i, 0.6f, out heightHits[i]);
            }
        }

        /// <summary>
        /// Whether the ray at the height hit something: from the last CastHeightRays, or cast anew
        /// when pCastNow.
        /// </summary>
        protected bool HitCollider(int pIndex, bool pCastNow)
        {
            if (pCastNow)
            {
                heightHit[pIndex] = CastHeightRay(pIndex, 0.6f, out heightHits[pIndex]);
            }
            return heightHit[pIndex];
        }

        /// <summary>
        /// Whether the heights 1..pHeight above its feet are free for pDistance blocks ahead.
        /// </summary>
        protected bool HaveSpace(int pDistance, float pHeight)
        {
            RaycastHit hit;
            for (int i = 1; i <= Mathf.RoundToInt(pHeight); i++)
            {
                if (CastHeightRay(i, pDistance, out hit))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// False when a living thing stands in front (counted in frontObjectCounter); true when the
        /// way is free or only blocks are there.
        /// </summary>
        protected bool IsColliderInFront()
        {
            for (int i = 0; i < MAX_HEIGHT_RAYS; i++)
            {
                if (heightHit[i] && heightHits[i].collider != null && heightHits[i].collider.gameObject.layer != Layer.Default)
                {
                    frontObjectCounter++;
                    return false;
                }
            }
            frontObjectCounter = 0;
            return true;
        }

        /// <summary>
        /// Whether the way turned by the angle is free for the distance.
        /// </summary>
        protected bool CanGoForward(float pAngle, float pDistance)
        {
            Vector3 direction = Quaternion.Euler(0f, pAngle, 0f) * transform.forward;
            return !Physics.Raycast(centerPosition, direction, pDistance + size.z / 2, OBSTACLES, QueryTriggerInteraction.Ignore);
        }

        /// <summary>
        /// The ray hit at the height; with pSearch, the lowest hit among the heights from pIndex
        /// up to pHeight.
        /// </summary>
        protected RaycastHit FindRaycastHit(int pIndex, float pHeight = 0f, bool pSearch = false)
        {
            RaycastHit hit;
            if (!pSearch)
            {
                CastHeightRay(pIndex, 0.6f, out hit);
                return hit;
            }
            for (int i = pIndex; i < pHeight; i++)
            {
                if (CastHeightRay(i, 0.6f, out hit))
                {
                    return hit;
                }
            }
            return new RaycastHit();
        }
    }
}
