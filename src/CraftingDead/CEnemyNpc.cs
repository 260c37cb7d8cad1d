/*
 * Drives a hostile creature that wanders at random until it spots the player, then chases it and
 * hits or shoots it, and breaks blocks that stand in the way. UpdateBehavior dispatches each tick
 * on movingState. NormalBehaviour looks for the player and picks attack or chase, and
 * FollowingBehaviour chases and falls back on the FindOtherWay detour steps when blocked.
 * AttackingBehaviour keeps facing the player while Shoot or OnAttackAnimation deal the hit.
 * attackingTarget, isDamagingBlock and the pathfindingMode pair are state shared by these paths,
 * and day or night changes speed, animation speed, sight range and how often random moves happen.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CEnemyNpc : CNpcBase
    {

        protected const float MIN_VERTICAL_DISTANCE = 0.25f;

        /// <summary>
        /// Multiplies speed and animSpeed whenever it is not day; for example, a base speed of 2
        /// with a rate of 1.5 gives 3 at night.
        /// </summary>
        [SerializeField]
        [Tooltip("Rychlost v noci")]
        protected float nightSpeedRate;
        [SerializeField]
        [Tooltip("Ako daleko bude vidiet (cez den)")]
        protected float visibilityRange;
        /// <summary>
        /// Scaled by a per-day factor from CConfigNPC and added to visibilityRange only at night;
        /// see GetVisibilityDistance.
        /// </summary>
        [SerializeField]
        [Tooltip("Ako daleko bude vidiet (v noci)")]
        protected float visibilityIncreaseAtNight;
        /// <summary>
        /// Entered as the full cone width but halved in Awake, so it is compared against the angle
        /// from forward on one side only.
        /// </summary>
        [SerializeField]
        [Tooltip("Ake velke je zorne pole NPC cez den (v noci je to 360°)")]
        protected float visibilityAngle;
        [SerializeField]
        [Tooltip("Pocet sekund medzi animaciami utoku")]
        protected float damagePause;
        [SerializeField]
        [Tooltip("Kolko pockat po spusteni animacie poskodenia")]
        protected float damageDelay;
        /// <summary>
        /// Raises the arrow's start point above the NPC's position in ShootArrow.
        /// </summary>
        [SerializeField]
        [Tooltip("Ako vysoko robi damage")]
        protected float damageHeight;
        [SerializeField]
        [Tooltip("Po kolkych dnoch sa zacne generovat")]
        protected int minDayCount;
        [SerializeField]
        protected DamageInfo damageInfo;
        /// <summary>
        /// Also the length of the player raycast in haveDirectRayToPlayer and the distance past
        /// which FollowingBehaviour keeps approaching; Awake lengthens it by raycastPivot.z.
        /// </summary>
        [SerializeField]
        [Tooltip("Ako daleko robi damage")]
        protected float damageRange;
        /// <summary>
        /// Added to centerPosition to get the start of the player raycast.
        /// </summary>
        [SerializeField]
        protected Vector3 playerRayOffset;

        protected CDayController dayController;
        protected CPlayerManager playerManager;
        protected Transform playerTransform;

        /// <summary>
        /// Set to the player's position whenever FindOtherWay starts a new detour.
        /// </summary>
        protected Vector3 followingTarget;
        /// <summary>
        /// Object being hit or shot, or null when not attacking; isDamagingBlock tells whether it
        /// is the player or an obstacle.
        /// </summary>
        protected IDamageable attackingTarget;
        protected bool isDamagingBlock;
        /// <summary>
        /// Detour state: 0 is none, 1 to 5 turn one way and -1 to -5 the other, one step per
        /// FindOtherWay call, and ±10 or ±11 mark a clear-path probe. The sign holds the turning
        /// side.
        /// </summary>
        protected int pathfindingMode;
        /// <summary>
        /// Remembered mode that lets a new detour resume on the same side; cleared only by
        /// StopPathfinding(true) and OnEnable.
        /// </summary>
        protected int lastPathfindingMode;

        /// <summary>
        /// Gates spotting the player in NormalBehaviour; GetDamage sets it back to true on every
        /// hit.
        /// </summary>
        public bool canAttackAtPlayer = true;

        public override float speed
        {
            get
            {
                if(dayController.isDay)
                {
                    return base.speed;
                }
                else
                {
                    return base.speed * nightSpeedRate;
                }
            }
        }

        /// <summary>
        /// Kept in step with speed so the animation matches the faster night movement; OnDayStart
        /// and OnNightStart copy it to the Animator.
        /// </summary>
        public override float animSpeed
        {
            get
            {
                if (dayController.isDay)
                {
                    return base.animSpeed;
                }
                else
                {
                    return base.animSpeed * nightSpeedRate;
                }
            }
        }

        /// <summary>
        /// Computed on each read, so the range follows day changes and the day count without
        /// caching.
        /// </summary>
        protected float visibilityDistance
        {
            get
            {
                return GetVisibilityDistance(dayController.isDay, dayController.dayCount);
            }
        }

        /// <summary>
        /// True only when the player is within 30° of the NPC's facing and a ray of length
        /// damageRange hits the Player layer. The angle uses the direction from transform.position,
        /// while the ray starts at centerPosition plus playerRayOffset.
        /// </summary>
        protected bool haveDirectRayToPlayer
        {
            get
            {
                Vector3 lPlayerDirection = GetPlayerDirection(false);
                Vector3 lRaycastOrigin = centerPosition + playerRayOffset;

                return Vector3.Angle(lPlayerDirection, transform.forward) < 30
                    && Physics.Raycast(lRaycastOrigin, lPlayerDirection.normalized, damageRange, LayerMasks.Player, QueryTriggerInteraction.Ignore);
            }
        }

        /// <summary>
        /// Casts two 1.25-unit rays along the forward-right and forward-left diagonals against all
        /// layers; the result is true when at least one ray hits nothing, so a side step looks
        /// open.
        /// </summary>
        bool isSpaceRightOrLeft
        {
            get
            {
                Vector3 lForward = transform.forward;
                Vector3 lRight = transform.right;
                Vector3 lPivot = centerPosition;
                return !Physics.Raycast(lPivot, lForward + lRight, 1.25f, LayerMasks.All, QueryTriggerInteraction.Ignore) ||
                    !Physics.Raycast(lPivot, lForward - lRight, 1.25f, LayerMasks.All, QueryTriggerInteraction.Ignore);
            }
        }

        protected bool isPathFindingActive
        {
            get
            {
                return pathfindingMode != 0;
            }
        }


        /// <summary>
        /// base.Awake runs first because gameController and raycastPivot, used below, come from the
        /// base class.
        /// </summary>
        protected void Awake()
        {
            base.Awake();

            dayController = gameController.dayController;
            playerManager = gameController.playerManager;
            playerTransform = playerManager.transform;

            // Extends the reach by the pivot's forward offset; for example, a range of 1.5 with a
            // pivot z of 0.5 gives 2.0. Awake runs once per instance, so the offset is added only
            // once.
            damageRange += raycastPivot.z;
            // For example, a cone of 120 becomes 60, so the player counts as seen within ±60° of
            // forward.
            visibilityAngle /= 2; // potreba, rozsah na obe strany

        }

        protected void OnEnable()
        {
            base.OnEnable();

            // Clears detour state so an NPC that is disabled and enabled again does not resume an
            // old detour.
            pathfindingMode = 0;
            lastPathfindingMode = 0;
        }


        /// <summary>
        /// Ranged counterpart of OnAttackAnimation: it makes the same target checks, but the hit is
        /// an arrow.
        /// </summary>
        protected void Shoot()
        {
            if (attackingTarget == null || attackingTarget.dead)
            {
                StopAttack();
                return;
            }

            // A block target is shot without the sight test, because that ray only looks for the
            // Player layer.
            if (isDamagingBlock)
            {
                ShootArrow();
            }
            else if (haveDirectRayToPlayer)
            {
                ShootArrow();
            }
            else
            {
                OnPlayerGotAwayForAttack();
            }
        }
        private void ShootArrow()
        {
            Vector3 lOrigin = transform.position + transform.forward; // troka dopredu ze z hlavy nevystreli sipku
            lOrigin.y += damageHeight;

            // Aims from the raised origin at the player, then adds a random yaw about up and a
            // random pitch about left within the CConfigNPC ranges, so shots scatter.
            Quaternion lRotation = Quaternion.LookRotation((playerTransform.position - lOrigin)); // k hracovi 
            lRotation *= Quaternion.Euler(CVector3.up * UnityEngine.Random.Range(CConfigNPC.MIN_HORIZONTAL_SHOOTING_OFFSET, CConfigNPC.MAX_HORIZONTAL_SHOOTING_OFFSET));
            lRotation *= Quaternion.Euler(CVector3.left * UnityEngine.Random.Range(CConfigNPC.MIN_VERTICAL_SHOOTING_OFFSET, CConfigNPC.MAX_VERTICAL_SHOOTING_OFFSET));

            // Passes this NPC's transform as the shooter.
            CInGameController.Instance.handItemController.ShootArrow(transform, lOrigin, lRotation, new Vector2());
        }

        /// <summary>
        /// Melee hit: drops a missing or dead target, damages a block without a sight check, and
        /// damages the player only while haveDirectRayToPlayer holds. The attack ends once
        /// GetDamage returns true.
        /// </summary>
        protected void OnAttackAnimation()
        {
            if (attackingTarget == null || attackingTarget.dead)
            {
                StopAttack();
                return;
            }

            if (isDamagingBlock)
            {
                if (attackingTarget.GetDamage(damageInfo, false))
                {
                    StopAttack();
                }
            }
            else if (haveDirectRayToPlayer)
            {
                if (attackingTarget.GetDamage(damageInfo, false))
                {
                    StopAttack();
                }
            }
            else
            {
                // The player left reach or sight, so the NPC goes back to chasing instead of
                // swinging at nothing.
                OnPlayerGotAwayForAttack();
            }
        }

        /// <summary>
        /// After a block target the chase resumes, since the block was only in the way; after the
        /// player the NPC goes idle and a forced random decision picks its next move at once.
        /// </summary>
        protected void StopAttack()
        {
            attackingTarget = null;

            if (isDamagingBlock)
            {
                StartFollowPlayer();
            }
            else
            {
                SetIdle();
                MakeRandomDecision(true);
            }
        }

        protected void OnPlayerGotAwayForAttack()
        {
            attackingTarget = null;
            StartFollowPlayer();
        }

        public void StopFollowingPlayer()
        {
            // StopPathfinding(true) also forgets the last detour side, so the next detour picks
            // its side afresh.
            StopPathfinding(true);
            SetIdle();
            MakeRandomDecision(true);
        }

        /// <summary>
        /// Used for both the player and obstacles. For the player, any detour is dropped; for a
        /// block, pathfinding state is kept so the chase can carry on once the block is gone.
        /// </summary>
        protected void SetDamageTarget(IDamageable pDamageableObject, bool pIsBlock)
        {
            SetMovingState(EMovingState.Attacking);

            isDamagingBlock = pIsBlock;

            if (!pIsBlock)
            {
                StopPathfinding(true);
            }

            attackingTarget = pDamageableObject;
        }

        /// <summary>
        /// Turns to the player only when no detour is running, so a chase started mid-detour keeps
        /// the detour's heading.
        /// </summary>
        public void StartFollowPlayer()
        {
            if (!isPathFindingActive)
            {
                LookAtPlayer();
            }

            MoveForward(EMovingState.Following, true);
        }


        protected void MoveForward(EMovingState state, bool pCanDamageObstacle)
        {
            SetMovingState(state);
        }

        /// <summary>
        /// Any hit re-enables spotting the player, and a hit whose source is the player also turns
        /// the NPC toward that source before the base class applies the damage.
        /// </summary>
        public override bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill = false)
        {
            canAttackAtPlayer = true;

            if (pDamageInfo.source.damageable is CPlayerManager)
            {
                SetLookingDirection(pDamageInfo.source.source.position);
            }

            return base.GetDamage(pDamageInfo, pInstantKill);
        }



        /// <summary>
        /// Distance runs from the NPC's front bottom to the player's bottom. In range, a clear ray
        /// starts an attack; otherwise a chase starts only if the player hit it last, it is night,
        /// or the player is inside the half-angle cone. Out of range and blocked ahead, it takes a
        /// detour step and skips the random decision.
        /// </summary>
        protected virtual void NormalBehaviour()
        {
            Vector3 lPlayerDirection = GetPlayerDirection(true);
            if (canAttackAtPlayer && playerManager.alive && lPlayerDirection.magnitude < visibilityDistance)
            {
                if (haveDirectRayToPlayer)
                {
                    SetDamageTarget(playerManager, false);
                }
                else if (lastDamageWasFromPlayer ||
                         dayController.isNight ||
                        Vector3.Angle(lPlayerDirection, transform.forward) < visibilityAngle)
                {
                    StartFollowPlayer();
                }
            }
            else if (!HaveSpace(2, size.y))
            {
                FindOtherWay();
                return;
            }

            // Also runs after an attack or chase was set; the day and night versions here act only
            // in Standing and Walking, so in that case they change nothing.
            MakeRandomDecision();

        }

        /// <summary>
        /// Only keeps the NPC facing the player; the damage comes from OnAttackAnimation or Shoot.
        /// </summary>
        protected virtual void AttackingBehaviour()
        {
            LookAtPlayer();
        }

        protected virtual void FollowingBehaviour()
        {
            // Skipped mid-jump so the airborne NPC is neither turned nor stopped.
            if (jumping)
            {
                return;
            }

            float DistanceToPlayer = GetPlayerDirection(true).magnitude;

            if (playerManager.dead || DistanceToPlayer > visibilityDistance)
            {
                StopFollowingPlayer();
                return;
            }

            // When far, the NPC keeps approaching, and a false result means a detour step was
            // taken this tick. When near, it attacks if it can.
            if (DistanceToPlayer > damageRange)
            {
                if (!OnPlayerOutOfDamageWhileFollowing())
                {
                    return;
                }
            }
            else if (PlayerIsCloseWhileFollowing())
            {
                return;
            }
            

            // Reached when the way looked clear. A first clear tick turns ±1..±5 into ±10; a
            // second one in a row ends the detour but keeps lastPathfindingMode. A FindOtherWay
            // call in between moves ±10 to ±11 and then back to turning.
            if (pathfindingMode == 10 || pathfindingMode == -10)
            {
                StopPathfinding(false);
            }
            else if (isPathFindingActive)
            {
                pathfindingMode = System.Math.Sign(pathfindingMode) * 10;
            }

        }

        /// <summary>
        /// Returns false whenever it took a detour step. If HitCollider(1, true) hits, an open
        /// diagonal or headroom means the NPC goes around; with no headroom it attacks the hit
        /// object as a block, unless that object is another enemy. If nothing is hit and there is
        /// headroom, it faces the player (unless detouring) and moves on.
        /// </summary>
        protected virtual bool OnPlayerOutOfDamageWhileFollowing()
        {
            if (HitCollider(1, true))
            {
                if (isSpaceRightOrLeft)
                {
                    FindOtherWay();
                    return false;
                }
                if (!HaveSpace(2, size.y))
                {
                    DamagedObjectInfo lDamagedObjectInfo = CUtility.GetDamagedObjectInfo(FindRaycastHit(1), gameController.world);
                    if (lDamagedObjectInfo.damageable is CEnemyNpc)
                    {
                        FindOtherWay();
                        return false;
                    }
                    else
                    {
                        SetDamageTarget(lDamagedObjectInfo.damageable, true);
                    }
                }
                else
                {
                    FindOtherWay();
                    return false;
                }
            }
            else if (HaveSpace(2, size.y))
            {
                if (!isPathFindingActive)
                {
                    LookAtPlayer();
                }

                RecomputeVelocity();
            }
            else
            {
                FindOtherWay();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the player can be hit directly. Otherwise an object struck by
        /// FindRaycastHit(0, size.y, true) becomes a block target, unless it is another enemy, and
        /// false lets FollowingBehaviour go on.
        /// </summary>
        protected bool PlayerIsCloseWhileFollowing()
        {
            if (haveDirectRayToPlayer)
            {
                SetDamageTarget(playerManager, false);
                return true;
            }
            else
            {
                RaycastHit lHit = FindRaycastHit(0, size.y, true);
                if (lHit.collider)
                {
                    DamagedObjectInfo lDamagedObjectInfo = CUtility.GetDamagedObjectInfo(lHit, gameController.world);
                    if (!(lDamagedObjectInfo.damageable is CEnemyNpc))
                    {
                        SetDamageTarget(lDamagedObjectInfo.damageable, true);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Advances the detour by one step per call. A new detour picks a side: the remembered
        /// side, else whichever of 45° and -45° CanGoForward allows, else a coin flip; it then
        /// zeroes velocity. Example: mode 1 calls SetRotation(-45f) and becomes 2, calls at 2, 3
        /// and 4 turn again, and after those four turns mode 5 gives up on the next call.
        /// </summary>
        protected void FindOtherWay()
        {
            if (isPathFindingActive) // uz robi pathfinding
            {
                // Already detouring, so the current mode is stored and a later detour keeps this
                // side.
                lastPathfindingMode = pathfindingMode;
            }
            else
            {
                if (lastPathfindingMode != 0)
                {
                    pathfindingMode = System.Math.Sign(lastPathfindingMode);
                }
                else if (CanGoForward(45f, size.z))
                {
                    pathfindingMode = 1;
                }
                else if (CanGoForward(-45f, size.z))
                {
                    pathfindingMode = -1;
                }
                else
                {
                    pathfindingMode = Random.value < 0.5f ? -1 : 1;
                }

                followingTarget = playerTransform.position;
                velocity = CVector3.zero;
            }

            switch (pathfindingMode)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    SetRotation(-45f);
                    pathfindingMode++;
                    break;

                case 5:
                    StopPathfinding(true);
                    break;

                // A clear-path probe was interrupted: the NPC moves once more, then at 11 turns
                // back by 45° and restarts at 1.
                case 10:
                    RecomputeVelocity();
                    pathfindingMode++;
                    break;

                case 11:
                    SetRotation(45f);
                    pathfindingMode = 1;
                    break;

                case -4:
                case -3:
                case -2:
                case -1:
                    SetRotation(45f);
                    pathfindingMode--;
                    break;

                case -5:
                    StopPathfinding(true);
                    break;

                case -10:
                    RecomputeVelocity();
                    pathfindingMode--;
                    break;

                case -11:
                    SetRotation(-45f);
                    pathfindingMode = -1;
                    break;
            }
        }

        /// <summary>
        /// false keeps lastPathfindingMode so the next FindOtherWay resumes on the same side; true
        /// forgets it.
        /// </summary>
        protected void StopPathfinding(bool pResetLastState)
        {
            pathfindingMode = 0;
            if (pResetLastState)
            {
                lastPathfindingMode = 0;
            }
            RecomputeVelocity();
        }


        protected override void UpdateBehavior()
        {
            switch (movingState)
            {
                case EMovingState.Attacking:
                    AttackingBehaviour();
                    break;

                case EMovingState.Following:
                    FollowingBehaviour();
                    break;

                case EMovingState.Standing:
                case EMovingState.Walking:
                case EMovingState.Running:
                case EMovingState.Eating:
                    NormalBehaviour();
                    break;

                case EMovingState.None:
                case EMovingState.Dead:
                    // Nothing to do
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// jumping is cleared every tick and set again only when HitCollider(0, false) finds an
        /// obstacle and HaveSpace(1, size.y) allows a jump.
        /// </summary>
        protected override void ProcessMovingForward()
        {
            jumping = false;
            CastHeightRays();

            // When IsColliderInFront is false, the NPC goes idle once frontObjectCounter reaches
            // 10, takes its next step if a detour is running, and otherwise picks a new random
            // heading.
            if (!IsColliderInFront())
            {
                if (frontObjectCounter >= 10)
                {
                    SetIdle();
                }
                else if (isPathFindingActive)
                {
                    FindOtherWay();
                }
                else
                {
                    SetRandomLookingDirection(false);
                }
                return;
            }

            if (HitCollider(0, false) && HaveSpace(1, size.y))
            {
                jumping = true;
            }
        }


        protected override void MakeRandomDecision(bool pForced = false)
        {
            if (dayController.isNight)
            {
                MakeRandomDecisionAtNight(pForced);
            }
            else
            {
                MakeRandomDecisionInDay(pForced);
            }
        }

        /// <summary>
        /// Unforced, lValue is uniform in 0..1, so each threshold fires in about 0.1% of calls.
        /// Forced, it is drawn from 0..0.002, which almost always lands in a Standing or Walking
        /// branch.
        /// </summary>
        protected virtual void MakeRandomDecisionInDay(bool pForced)
        {
            float lValue = pForced ? Random.Range(0f, 0.002f) : Random.value;
            switch (movingState)
            {
                case EMovingState.Standing:
                    if (lValue < 0.001f)
                    {
                        SetRandomLookingDirection(false);
                    }
                    if (lValue < 0.002f)
                    {
                        SetRandomLookingDirection(false);
                        MoveForward(EMovingState.Walking, false);
                    }
                    break;

                case EMovingState.Walking:
                    if (lValue < 0.001f)
                    {
                        SetIdle();
                    } 
                    else if (lValue < 0.002f)
                    {
                        SetRandomLookingDirection(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// The night odds are five times the day's. A forced roll below 0.01 covers every branch,
        /// and half the Standing cases head toward the player; Walking gives 0.25% idle, 0.25% new
        /// heading and 0.5% facing the player.
        /// </summary>
        protected virtual void MakeRandomDecisionAtNight(bool pForced)
        {
            float lValue = pForced ? Random.Range(0f, 0.01f) : Random.value;
            switch (movingState)
            {
                case EMovingState.Standing:
                    if (lValue < 0.005f)
                    {
                        SetRandomLookingDirection(false);
                        MoveForward(EMovingState.Walking, false);
                    }
                    else if (lValue < 0.01f)
                    {
                        LookAtPlayer();
                        MoveForward(EMovingState.Walking, false);
                    }
                    break;

                case EMovingState.Walking:
                    if (lValue < 0.0025f)
                    {
                        SetIdle();
                    }
                    else if (lValue < 0.005f)
                    {
                        SetRandomLookingDirection(false);
                    }
                    else if (lValue < 0.01f)
                    {
                        LookAtPlayer();
                    }
                    break;
            }
        }


        /// <summary>
        /// pNpcFront measures from frontBottomPosition instead of transform.position; the behaviour
        /// methods use that for distances, and the sight ray uses the plain version.
        /// </summary>
        protected Vector3 GetPlayerDirection(bool pNpcFront)
        {
            return playerManager.bottomPosition - (pNpcFront ? frontBottomPosition : transform.position);
        }

        public void LookAtPlayer(bool pReverse = false)
        {
            if (pReverse)
            {
                // The player's position mirrored through the creature: a point away from the player.
                SetLookingDirection(2 * transform.position - playerTransform.position);
            }
            else
            {
                SetLookingDirection(playerTransform.position);
            }
        }

        /// <summary>
        /// At dawn, an NPC that is standing, walking or running turns away from the player, while
        /// one that is chasing or attacking keeps going. Animator speed is refreshed because
        /// animSpeed depends on isDay.
        /// </summary>
        public override void OnDayStart()
        {
            if (movingState == EMovingState.Standing || movingState == EMovingState.Walking || movingState == EMovingState.Running)
            {
                LookAtPlayer(true);
            }

            anim.speed = animSpeed;
        }

        public override void OnNightStart()
        {
            anim.speed = animSpeed;
        }

        /// <summary>
        /// The night range adds visibilityIncreaseAtNight times a factor from a five-day cycle; for
        /// example, day count 7 uses index (7 - 1) % 5 = 1. A day count of at least 1 keeps the
        /// index in 0..4.
        /// </summary>
        public float GetVisibilityDistance(bool pIsDay, int pDayCount)
        {
            if (pIsDay)
            {
                return visibilityRange;
            }
            else
            {
                return visibilityRange + visibilityIncreaseAtNight * CConfigNPC.increaseEnemyVisibilityRangeAtNightPerDay[(pDayCount - 1) % 5];
            }
        }



        /// <summary>
        /// Clears the four triggers this NPC uses so a pending one does not fire after a state
        /// change.
        /// </summary>
        protected override void ResetAnimations()
        {
            anim.ResetTrigger(Animations.Idle);
            anim.ResetTrigger(Animations.Walk);
            anim.ResetTrigger(Animations.Attack);
            anim.ResetTrigger(Animations.Run);
        }
    }
}
