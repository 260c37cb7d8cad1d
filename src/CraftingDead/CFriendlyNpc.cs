/*
 * Drives a passive creature that wanders at random, runs from whatever hurt it while that source
 * is near, and can graze grass. UpdateBehavior checks for a recent nearby attacker and otherwise
 * hands over to MakeRandomDecision, whose rolls move it between standing, walking, running and
 * eating. eatingBlock links Eat, CompleteEat, the flee path and the regrowth timer: it is set when
 * grazing starts, turned to dirt on completion and cleared when the grass grows back.
 */
using System;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CFriendlyNpc : CNpcBase
    {
        /// <summary>
        /// When false, Eat returns at once, so the creature never grazes.
        /// </summary>
        [Tooltip("Ci moze zrat travu")]
        [SerializeField]
        protected bool eatsGrass;

        CBlock eatingBlock;


        protected void Awake()
        {
            base.Awake();

        }

        protected void OnEnable()
        {
            base.OnEnable();
        }


        /// <summary>
        /// Flees only while health is below maximum and a damage source is recorded. Within 10
        /// units it heads for the point mirrored away from the source; for example, at (0,0,0) with
        /// the source at (3,0,4) it aims at (-3,0,-4).
        /// </summary>
        protected override void UpdateBehavior()
        {
            if (damageHandler.health < damageHandler.maxHealth && damageHandler.lastDamageSource)
            {
                Vector3 lSourcePosition = damageHandler.lastDamageSource.source.position;
                // bude utekat iba ked bude blisko. Inak sa zacne zdrazniovat
                if (CVector3.Distance3D(transform.position, lSourcePosition) < 10)
                {
                    SetLookingDirection(2 * transform.position - lSourcePosition);
                    if (movingState == EMovingState.Eating)
                    {
                        // Dropping the block here means CompleteEat never runs for it and no
                        // regrowth timer starts.
                        eatingBlock = null;
                    }
                    SetMovingState(EMovingState.Running);
                }
                else
                {
                    MakeRandomDecision();
                }
            }
            else
            {
                MakeRandomDecision();
            }
        }

        /// <summary>
        /// Too little space at height size.y - 1 turns it away before any front check. A low
        /// obstacle is jumped only if HaveSpace(1, size.y) allows it; otherwise the creature turns.
        /// </summary>
        protected override void ProcessMovingForward()
        {
            jumping = false;

            CastHeightRays();

            if (!HaveSpace(1, size.y - 1))
            {
                SetRandomLookingDirection(false);
                return;
            }

            if (!IsColliderInFront())
            {
                if (frontObjectCounter >= 10)
                {
                    SetIdle();
                }
                else
                {
                    SetRandomLookingDirection(false);
                }
                return;
            }

            if (HitCollider(0, false))
            {
                if (HaveSpace(1, size.y))
                {
                    jumping = true;
                }
                else
                {
                    SetRandomLookingDirection(false);
                }
            }
        }

        protected void Eat()
        {
            // Only one block is grazed at a time. eatingBlock stays set until the regrowth timer
            // clears it, so it cannot eat again during those 10 seconds; fleeing before the block
            // is eaten clears it at once.
            if (eatsGrass && eatingBlock == null)
            {
                Vector3 lNpcPosition = transform.position;
                // Takes the block at the creature's own position; anything but grass clears
                // eatingBlock so a later roll can try again.
                eatingBlock = gameController.world.GetBlock((CPosition3)lNpcPosition, true);

                if (eatingBlock == null || eatingBlock.type != EBlockType.Grass)
                {
                    eatingBlock = null;
                    return;
                }

                SetMovingState(EMovingState.Eating);
            }
        }


        protected void MoveForward(bool pRunning)
        {
            SetMovingState(pRunning ? EMovingState.Running : EMovingState.Walking);
        }


        /// <summary>
        /// Forced rolls fall in 0..0.004, so one of the four Standing or Walking branches almost
        /// always applies. Unforced, each branch has about a 0.1% chance per call, and Running's
        /// two branches 0.2% each.
        /// </summary>
        protected override void MakeRandomDecision(bool pForced = false)
        {
            float lValue = pForced ? UnityEngine.Random.Range(0f, 0.004f) : UnityEngine.Random.value;
            switch (movingState)
            {
                case EMovingState.Standing:
                    if (lValue < 0.001f)
                    {
                        SetRandomLookingDirection(false);
                    }
                    else if (lValue < 0.002f)
                    {
                        Eat();
                    }
                    else if (lValue < 0.003f)
                    {
                        MoveForward(true);
                    }
                    else if (lValue < 0.004f)
                    {
                        SetRandomLookingDirection(false);
                        MoveForward(false);
                    }
                    break;

                case EMovingState.Walking:
                    if (lValue < 0.001f)
                    {
                        SetIdle();
                    }
                    else if (lValue < 0.002f)
                    {
                        MoveForward(true);
                    }
                    else if (lValue < 0.003f)
                    {
                        Eat();
                    }
                    else if (lValue < 0.004f)
                    {
                        SetRandomLookingDirection(false);
                    }

                    break;

                case EMovingState.Running:
                    if (lValue < 0.002f)
                    {
                        SetIdle();
                    }                    
                    else if (lValue < 0.004f)
                    {
                        MoveForward(false);
                    }
                    break;

                // Grazing ends only by this roll or by fleeing; here the block turns to dirt and
                // the creature walks off.
                case EMovingState.Eating:
                    if (lValue < 0.001f)
                    {
                        CompleteEat();
                        SetRandomLookingDirection(false);
                        MoveForward(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Needs eatingBlock set, which holds in the Eating state. The grass becomes dirt now, and
        /// after C_GRASS_REGROW_TIME the timer turns it back and clears eatingBlock so Eat can pick
        /// a new block.
        /// </summary>
        protected void CompleteEat()
        {
            eatingBlock.SetBlock(EBlockType.Dirt);
            eatingBlock.chunk.UpdateNext();

            eatingBlock.chunk.Timer(() =>
            {
                eatingBlock.type = EBlockType.Grass;
                eatingBlock.chunk.UpdateNext();
                eatingBlock = null;
            }, CConfigGame.World.C_GRASS_REGROW_TIME, true);
        }

        protected override void ResetAnimations()
        {
            anim.ResetTrigger(Animations.Idle);
            anim.ResetTrigger(Animations.Walk);
            anim.ResetTrigger(Animations.Eat);
            anim.ResetTrigger(Animations.Run);
        }
    }
}
