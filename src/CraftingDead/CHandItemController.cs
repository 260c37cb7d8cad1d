namespace CraftingDead
{
    using System.Collections;
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// The weapon held in the hand, its animations, and the arrows that bows shoot. The animator's
    /// object carries the hand picker, which the animations' events reach.
    /// </summary>
    public class CHandItemController : CMonoBehaviour
    {
        [Tooltip("Povinne. Animator zbrane v ruce")]
        [SerializeField]
        private Animator animator;

        [Tooltip("Povinne. Model zbrane v ruce")]
        [SerializeField]
        private GameObject weaponObject;

        [Tooltip("Povinne. Kamera hrace, odkud leti sipy")]
        [SerializeField]
        private Transform cameraTransform;

        [Tooltip("Rychlost sipu")]
        [SerializeField]
        private float arrowSpeed = 30f;

        [Tooltip("Jak dlouho sip leti")]
        [SerializeField]
        private float arrowLifetime = 3f;

        [Tooltip("Jak dlouho se napina luk")]
        [SerializeField]
        private float bowDrawTime = 1f;

        private EBlockType handedWeapon = EBlockType.None;
        private int lastAnimation;
        private float lastAnimationTime;

        public bool IsBowInHand { get { return CConfigWeapons.IsWeaponType(handedWeapon, EWeaponType.Bow); } }

        public bool IsAnyWeaponInHand { get { return handedWeapon != EBlockType.None; } }

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        public void ShowWeapon(EBlockType pType)
        {
            handedWeapon = CConfigBlocks.GetAnimatedTool(pType);
            weaponObject.SetActive(true);
            ResetAnimations();
            SetAnimation(Animations.Idle);
        }

        public void HideWeapon()
        {
            handedWeapon = EBlockType.None;
            weaponObject.SetActive(false);
        }

        public EBlockType GetHandedWeapon()
        {
            return handedWeapon;
        }

        /// <summary>
        /// A drawn bow whose shot is over goes back to rest.
        /// </summary>
        public void CheckBowAnimations()
        {
            if (IsBowInHand && lastAnimation == Animations.StartShoot && Time.time - lastAnimationTime > bowDrawTime)
            {
                ResetBowWeapon();
            }
        }

        public void ResetAnimations()
        {
            animator.ResetTrigger(Animations.Idle);
            animator.ResetTrigger(Animations.Run);
            animator.ResetTrigger(Animations.Swing);
            animator.ResetTrigger(Animations.Dig);
            animator.ResetTrigger(Animations.Attack);
            animator.ResetTrigger(Animations.StartShoot);
            animator.ResetTrigger(Animations.Shoot);
        }

        public void SetAnimation(int pHash)
        {
            animator.SetTrigger(pHash);
            lastAnimation = pHash;
            lastAnimationTime = Time.time;
        }

        public void ResetBowWeapon()
        {
            if (IsBowInHand)
            {
                ResetAnimations();
                SetAnimation(Animations.Idle);
            }
        }

        /// <summary>
        /// Shoots the player's arrow from the camera; false when no bow is held or a block is right
        /// in front, so the arrow was not shot.
        /// </summary>
        public bool Shoot(Vector2 pOffsetUV)
        {
            Vector3 origin = cameraTransform.position + cameraTransform.forward;
            CBlock block = CSingleton<CInGameController>.Instance.world.GetBlock((CPosition3) origin);
            if (!IsBowInHand || (block != null && block.isSolid))
            {
                return false;
            }
            ShootArrow(CSingleton<CInGameController>.Instance.playerTransform, origin, cameraTransform.rotation, pOffsetUV);
            return true;
        }

        /// <summary>
        /// Launches an arrow that flies straight (turned by the offset, in degrees) and deals the
        /// arrow damage of CConfigWeapons to the first thing it hits: the arrow of the player's bow,
        /// or a stone arrow from anyone else.
        /// </summary>
        public void ShootArrow(Transform pShooter, Vector3 pOrigin, Quaternion pRotation, Vector2 pOffsetUV)
        {
            var arrow = new GameObject("Arrow");
            arrow.transform.position = pOrigin;
            arrow.transform.rotation = pRotation * Quaternion.Euler(-pOffsetUV.y, pOffsetUV.x, 0f);
            CPlayerManager player = pShooter.GetComponent<CPlayerManager>();
            EBlockType arrowType = player != null ? CConfigWeapons.GetArrowType(CConfigBlocks.GetWeaponMaterial(handedWeapon)) : EBlockType.StoneArrow;
            DamageInfo damage = CConfigWeapons.GetWeaponInfo(arrowType).CreateDamageInfo(pShooter, pShooter.GetComponent<IDamageable>());
            StartCoroutine(FlyArrow(arrow, damage));
        }

        private IEnumerator FlyArrow(GameObject pArrow, DamageInfo pDamage)
        {
            for (float flown = 0f; flown < arrowLifetime && pArrow != null; flown += Time.deltaTime)
            {
                Transform t = pArrow.transform;
                float step = arrowSpeed * Time.deltaTime;
                RaycastHit hit;
                if (Physics.Raycast(t.position, t.forward, out hit, step, LayerMasks.All, QueryTriggerInteraction.Ignore))
                {
                    IDamageable target = CUtility.GetDamagedObjectInfo(hit, CSingleton<CInGameController>.Instance.world).damageable;
                    if (target != null && target != pDamage.source.damageable)
                    {
                        CDebug.Log("Arrow hit " + hit.collider.name + " for " + pDamage.damage);
                        target.GetDamage(pDamage, false);
                    }
                    break;
                }
                t.position = t.position + t.forward * step;
                yield return null;
            }
            Destroy(pArrow);
        }
    }
}
