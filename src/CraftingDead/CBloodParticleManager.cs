namespace CraftingDead
{
    using UnityEngine;

    public class CBloodParticleManager : CMonoBehaviour
    {
        [Tooltip("Povinne. Efekt krve")]
        [SerializeField]
        private ParticleSystem blood;

        /// <summary>
        /// Plays the blood effect at the point, facing back along the hit; pRestart clears the
        /// running effect first.
        /// </summary>
        public void ShowBloodParticle(Vector3 pPosition, Vector3 pDirection, bool pRestart)
        {
            blood.transform.position = pPosition;
            blood.transform.rotation = Quaternion.LookRotation(-pDirection);
            if (pRestart)
            {
                blood.Stop();
                blood.Clear();
            }
            blood.Play();
        }
    }
}
